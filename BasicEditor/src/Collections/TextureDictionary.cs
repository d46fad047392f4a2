/*
 * Maps string keys to loaded Texture2D objects, adding nothing to Dictionary's own behavior.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicEditor.Collections
{
    public class TextureDictionary : Dictionary<string, Texture2D>
    {
        public TextureDictionary()
        {
        }
    }
}
