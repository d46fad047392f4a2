/*
 * Holds what a block needs in order to be drawn: a tint color, a texture and the rectangle within
 * that texture to use. Each property reads or writes a protected internal field, so subclasses and
 * code in the same assembly can also reach these fields directly.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BasicEditor {
    public abstract class Block {
        #region Properties

        public Color Color {
            get {
                return color;
            }
            set {
                color = value;
            }
        }

        public Rectangle SourceRectangle {
            get {
                return sourceRect;
            }
            set {
                sourceRect = value;
            }
        }

        /// <summary>
        /// Rectangle is a struct, and these setters write into the sourceRect field itself, so
        /// changing one edge of it takes effect without reassigning the whole rectangle.
        /// </summary>
        public int SourceLeft {
            get {
                return sourceRect.X;
            }
            set {
                sourceRect.X = value;
            }
        }

        public int SourceTop {
            get {
                return sourceRect.Y;
            }
            set {
                sourceRect.Y = value;
            }
        }

        public int SourceWidth {
            get {
                return sourceRect.Width;
            }
            set {
                sourceRect.Width = value;
            }
        }

        public int SourceHeight {
            get {
                return sourceRect.Height;
            }
            set {
                sourceRect.Height = value;
            }
        }

        public Texture2D Texture {
            get {
                return tex;
            }
            set {
                tex = value;
            }
        }

        #endregion

        /// <summary>
        /// The color starts as white until it is assigned.
        /// </summary>
        protected internal Color color = Color.White;

        /// <summary>
        /// The texture is null and the source rectangle is all zeros until they are set.
        /// </summary>
        protected internal Texture2D tex;
        protected internal Rectangle sourceRect;
    }
}
