/*
 * Shared enums and a delegate used across the Zider namespace: component and block kinds,
 * projection modes, and a texture lookup signature.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Nuclex.Fonts;
using Zider.Classes;
using Zider.Interfaces;
using Microsoft.Xna.Framework.Design;
using System.Xml.Serialization;
using xFripperyXNA;
using xGameConsoleXNA;

namespace Zider
{
    // This is how we will identify components
    public enum ComponentName
    {
        /// <summary>
        /// Three members, so only these three names can be used.
        /// </summary>
        RectangleRenderer,
        InputManager,
        GridRenderer
    }

    public enum BlockType
    {
        /// <summary>
        /// Platform is the only block kind.
        /// </summary>
        Platform
    }

    /// <summary>
    /// The bool return reports whether the lookup succeeded; the texture itself comes back through
    /// the out parameter.
    /// </summary>
    public delegate bool GetTexture(string Name, out Texture2D tex);

    /// <summary>
    /// Choice between orthographic and perspective projection.
    /// </summary>
    public enum Projection
    {
        Orthographic,
        Perspective
    }
}
