// The font description LoadFont reads is XML; every value is an attribute, the element names
// come from the XML_* resources:
//
//   <fonts>
//     <font family="Simple" height="16">
//       <char c="65" u="0" v="0" width="9" height="16" />
//       <char c="66" u="9" v="0" width="8" height="16" />
//     </font>
//   </fonts>
//
// font:  family = the name LoadFont picks it by; height = the line height in pixels (Height).
//        The font elements may be the document element or sit anywhere below it, so one file can
//        hold several families.
// char:  one per glyph, a child of its font. c = the character as its decimal Unicode code
//        (65 is 'A', 32 is the space); u, v = the top left pixel of the glyph in the texture;
//        width, height = the glyph's size in pixels. All are integers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xGameConsoleXNA.Properties;

namespace xGameConsoleXNA
{
    /// <summary>
    /// A bitmap font: glyph regions of one texture, read from an XML description (the format is
    /// at the top of this file). The texture is set by the host once it is loaded.
    /// </summary>
    public class XNAFont
    {
        #region Vars

        private Dictionary<char, Rectangle> mobjGlyphs = new Dictionary<char, Rectangle>();
        private SpriteBatch mobjBatch;
        private Texture2D mobjTexture;
        private int mintHeight;
        private int mintLineSpacing;

        #endregion

        #region Properties

        /// <summary>
        /// The texture holding the glyphs.
        /// </summary>
        public Texture2D Texture { get { return mobjTexture; } set { mobjTexture = value; } }
        /// <summary>
        /// The line height in pixels, from the font's height value.
        /// </summary>
        public int Height { get { return mintHeight; } }
        /// <summary>
        /// Extra pixels a host puts between two lines; 0 unless set.
        /// </summary>
        public int LineSpacing { get { return mintLineSpacing; } set { mintLineSpacing = value; } }

        #endregion

        /// <summary>
        /// Reads the font of the named family from the description (an empty name picks the first
        /// font). Returns null when no font has that family; throws InvalidDataException when a
        /// char entry cannot be read.
        /// </summary>
        public static XNAFont LoadFont(GraphicsDevice Device, Stream Description, string Family)
        {
            XmlDocument objDoc = new XmlDocument();
            objDoc.Load(Description);
            foreach (XmlElement objFont in objDoc.GetElementsByTagName(Resources.XML_font))
            {
                if (Family != string.Empty && objFont.GetAttribute(Resources.XML_family) != Family)
                    continue;
                XNAFont objReturn = new XNAFont();
                objReturn.mobjBatch = new SpriteBatch(Device);
                objReturn.mintHeight = int.Parse(objFont.GetAttribute(Resources.XML_height));
                foreach (XmlElement objChar in objFont.GetElementsByTagName(Resources.XML_char))
                {
                    try
                    {
                        objReturn.mobjGlyphs.Add((char)int.Parse(objChar.GetAttribute(Resources.XML_c)),
                            new Rectangle(int.Parse(objChar.GetAttribute(Resources.XML_u)), int.Parse(objChar.GetAttribute(Resources.XML_v)),
                                int.Parse(objChar.GetAttribute(Resources.XML_width)), int.Parse(objChar.GetAttribute(Resources.XML_height))));
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidDataException(Resources.CouldNotDeciferCharacterEntry, ex);
                    }
                }
                return objReturn;
            }
            return null;
        }

        /// <summary>
        /// Draws the text with its top left at X, Y, each glyph's region of Texture in turn,
        /// advancing by the glyph's width. Characters the font has no glyph for are skipped.
        /// </summary>
        public void DrawText(string Text, int X, int Y, Color TextColor)
        {
            mobjBatch.Begin(SpriteBlendMode.AlphaBlend);
            foreach (char c in Text)
            {
                Rectangle objGlyph;
                if (!mobjGlyphs.TryGetValue(c, out objGlyph))
                    continue;
                mobjBatch.Draw(mobjTexture, new Rectangle(X, Y, objGlyph.Width, objGlyph.Height), objGlyph, TextColor);
                X += objGlyph.Width;
            }
            mobjBatch.End();
        }
    }
}
