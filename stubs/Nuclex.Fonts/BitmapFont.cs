// Stand-in for the Nuclex font library: the members the project calls. Glyphs are a fixed
// 8x16 cell, so measuring is computed from the text; drawing records the text for the XNA
// stand-in's `screen` line, since nothing is rasterized.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Nuclex.Fonts
{
    /// <summary>How text is placed relative to the position it is drawn at.</summary>
    [Flags]
    public enum TextAlignment
    {
        Left = 1,
        Center = 2,
        Right = 4,
        Top = 8,
        Middle = 16,
        Bottom = 32
    }

    /// <summary>A bitmap font, loaded through ContentManager.Load&lt;BitmapFont&gt;.</summary>
    public class BitmapFont
    {
        /// <summary>Width of one glyph cell.</summary>
        public const int GlyphWidth = 8;
        /// <summary>Height of a line of text.</summary>
        public const int LineHeight = 16;

        /// <summary>The rectangle that any one glyph fits in.</summary>
        public Rectangle BoundingBox
        {
            get { return new Rectangle(0, 0, GlyphWidth, LineHeight); }
        }

        /// <summary>The size of the text: the widest line by the number of lines.</summary>
        public Rectangle MeasureString(string text)
        {
            if (string.IsNullOrEmpty(text)) return Rectangle.Empty;
            string[] lines = text.Split('\n');
            int widest = 0;
            foreach (string line in lines) widest = Math.Max(widest, line.TrimEnd('\r').Length);
            return new Rectangle(0, 0, widest * GlyphWidth, lines.Length * LineHeight);
        }

        public void DrawString(Vector2 position, string text, Color color)
        {
            DrawString(position, text, TextAlignment.Left | TextAlignment.Top, color);
        }

        /// <summary>Draws the text aligned to the position.</summary>
        public void DrawString(Vector2 position, string text, TextAlignment alignment, Color color)
        {
            if (text == null) throw new ArgumentNullException("text");
            Rectangle size = MeasureString(text);
            Vector2 at = position;
            if ((alignment & TextAlignment.Center) != 0) at.X -= size.Width / 2;
            else if ((alignment & TextAlignment.Right) != 0) at.X -= size.Width;
            if ((alignment & TextAlignment.Middle) != 0) at.Y -= size.Height / 2;
            else if ((alignment & TextAlignment.Bottom) != 0) at.Y -= size.Height;
            StandInScreen.RecordText(text, at, color);
        }
    }
}
