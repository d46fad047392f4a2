/*
 * Maps string keys to Camera instances, adding nothing to Dictionary's behavior.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BasicEditor.Collections
{
    public class CameraDictionary : Dictionary<string, Camera>
    {
        public CameraDictionary()
        {
        }
    }
}
