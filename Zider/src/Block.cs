/*
 * Holds what a drawable block needs: a texture, a source rectangle within it and a tint color. The
 * texture is fetched lazily: setting TextureName marks it stale, and each Update asks the
 * GetTexture callback for that name until the callback reports success. After that, Update does
 * nothing until the name changes again. With no callback set, Update returns at once, so Texture
 * keeps whatever was assigned to it directly.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zider
{
    public abstract class Block
    {
        protected internal Texture2D tex;
        protected internal Rectangle sourceRect;
        private GetTexture getTex;
        protected internal Color color = Color.White;
        private string textureName = String.Empty;
        /// <summary>
        /// Starts true, so the first Update with a callback asks for a texture, even under the
        /// empty default name.
        /// </summary>
        private bool textureNeedsUpdate = true;

        public GetTexture GetTexture
        {
            get { return getTex; }
            set { getTex = value; }
        }

        /// <summary>
        /// Processes internal state.  Always called before Draw().
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            if (getTex == null)
            {
                return;
            }
            if (textureNeedsUpdate == false)
            {
                return;
            }
            Texture2D t;
            // A false return leaves the flag set, so the same name is requested again on the next
            // Update.
            if (!getTex(textureName, out t))
            {
                return;
            }
            else
            {
                // The fetched texture replaces tex without disposing the old one.
                this.tex = t;
                textureNeedsUpdate = false;
            }
        }

        public string TextureName
        {
            get { return textureName; }
            set { textureName = value; textureNeedsUpdate = true; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Rectangle SourceRectangle
        {
            get { return sourceRect; }
            set { sourceRect = value; }
        }

        /// <summary>
        /// These four properties write single fields of sourceRect in place, because sourceRect is
        /// a field rather than a property copy of the struct.
        /// </summary>
        public int SourceLeft
        {
            get { return sourceRect.X; }
            set { sourceRect.X = value; }
        }

        public int SourceTop
        {
            get { return sourceRect.Y; }
            set { sourceRect.Y = value; }
        }

        public int SourceWidth
        {
            get { return sourceRect.Width; }
            set { sourceRect.Width = value; }
        }

        public int SourceHeight
        {
            get { return sourceRect.Height; }
            set { sourceRect.Height = value; }
        }

        public Texture2D Texture
        {
            get { return tex; }
            set { tex = value; }
        }
    }
}
