using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xFripperyXNA;
using Zider.Interfaces;
using System.Collections.Specialized;
using Nuclex.Fonts;

namespace Zider.Classes
{
    public class GUIWidget : Control, IGUIWidget
    {
        /// <summary>
        /// This event allows a Texture's name to be changed programatically before the texture is attempted to be loaded
        /// </summary>
        /// <param name="Name"></param>
        public delegate void BeforeTextureNameEventHandler(ref string Name);
        private BeforeTextureNameEventHandler beforeTexName;
        /// <summary>
        /// This event allows a Texture's name to be changed programatically after the texture is successfully loaded
        /// </summary>
        public delegate void AfterTextureNameEventHandler(ref string Name);
        private AfterTextureNameEventHandler afterTexName;
        private GetTexture getTex;
        protected ZiderGame game;
        private string text;
        private BitmapFont font;

        private Texture2D tex = null;
        Rectangle sourceRectangle = Rectangle.Empty;
        Color color = Color.White;
        string textureName = string.Empty;
        private bool textureNeedsUpdate = false;

        private TextAlignment textAlignment = TextAlignment.Left | TextAlignment.Top;

        private Color textColor = Color.White;

        private StringCollection script = new StringCollection();

        public StringCollection Script { get { return script; } set { script = value; } }

        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        public BitmapFont Font
        {
            get { return font; }
            set { font = value; }
        }

        public TextAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public ZiderGame Game { get { return game; } }

        public GetTexture GetTexture
        {
            get { return getTex; }
            set { getTex = value; }
        }

        /// <summary>
        /// This event allows a Texture's name to be changed programatically before the texture is attempted to be loaded
        /// </summary>
        public event BeforeTextureNameEventHandler BeforeTextureName
        {
            add { beforeTexName += value; }
            remove { beforeTexName -= value; }
        }

        /// <summary>
        /// This event allows a Texture's name to be changed programatically after the texture is successfully loaded
        /// </summary>
        public event AfterTextureNameEventHandler AfterTextureName
        {
            add { afterTexName += value; }
            remove { afterTexName -= value; }
        }

        public virtual void Initilize(ZiderGame game)
        {
            if (game == null) throw new ArgumentNullException("game");
            this.game = game;
        }

        public Color Color { get { return color; } set { color = value; } }

        public Rectangle SourceRectangle { get { return sourceRectangle; } set { sourceRectangle = value; } }

        public int SourceLeft { get { return sourceRectangle.X; } set { sourceRectangle.X = value; } }

        public int SourceTop { get { return sourceRectangle.Y; } set { sourceRectangle.Y = value; } }

        public int SourceWidth { get { return sourceRectangle.Width; } set { sourceRectangle.Width = value; } }

        public int SourceHeight { get { return sourceRectangle.Height; } set { sourceRectangle.Height = value; } }

        /// <summary>
        /// Assigning a texture directly cancels any pending load by name, so a later Update will
        /// not replace it.
        /// </summary>
        public Texture2D Texture { get { return tex; } set { tex = value; textureNeedsUpdate = false; } }

        public string TextureName
        {
            get { return textureName; }
            set
            {
                // Handlers receive the incoming name by reference, so they can read it and may
                // change it; what they leave in it is the value being set.
                if (beforeTexName != null) beforeTexName(ref value);
                textureName = value;
                // The after handler works straight on the stored field, so it can read or rewrite
                // the name after it is stored. The flag is raised last, so the next Update asks for
                // a fresh texture even when the name did not change.
                if (afterTexName != null) afterTexName(ref textureName);
                textureNeedsUpdate = true;
            }
        }

        public GUIWidget()
        {

        }

        /// <summary>
        /// A texture is fetched only when a callback is set and the name changed since the last
        /// successful fetch; while the callback returns false the flag stays raised and the fetch
        /// is retried every frame.
        /// </summary>
        public virtual void Update(ZiderGame game, GameTime gameTime)
        {
            Texture2D tex;
            if(getTex != null)
            if(this.textureNeedsUpdate)
                if (getTex(textureName, out tex))
                {
                    this.tex = tex;
                    this.textureNeedsUpdate = false;
                }
            //Loop through dependent widgets and update them
            foreach (IGUIWidget c in this.Children)
            {
                c.Update(game, gameTime);
            }
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch sb)
        {
            this.Draw(this, gameTime, sb);
        }

        protected virtual void Draw(IGUIWidget c, GameTime gameTime, SpriteBatch sb)
        {
            // A hidden widget returns before drawing its children, so the whole subtree is hidden
            // with it.
            if (!this.Visible) return;
            if (tex != null)
            {
                Vector2 screenPosition = new Vector2(Left, Top);
                // Left and Top are relative to the parent, so they are mapped through the parent
                // into screen space; a root widget uses them as they are.
                if (Parent != null)
                {
                    screenPosition = Parent.PointToScreen(new Vector2(Left, Top));
                }
                Rectangle area = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, Width, Height);
                // An empty source rectangle, the default, draws the whole texture.
                sb.Draw(Texture, area, this.sourceRectangle == Rectangle.Empty ? (Rectangle?)null : this.sourceRectangle, color);
            }
            // A null or empty text draws nothing.
            if (this.font != null && !string.IsNullOrEmpty(this.text))
            {
                Rectangle r = font.BoundingBox;
                Vector2 topleft = PointToScreen(0.0f, 0.0f);
                Vector2 bottomright = PointToScreen(Width, Height);

                // The text is aligned to the point inside the computed corners that its alignment
                // names: for example, the top-left corner for Left and Top, the middle for Center
                // and Middle.
                Vector2 at = topleft;
                if ((textAlignment & TextAlignment.Center) != 0) at.X = (topleft.X + bottomright.X) / 2;
                else if ((textAlignment & TextAlignment.Right) != 0) at.X = bottomright.X;
                if ((textAlignment & TextAlignment.Middle) != 0) at.Y = (topleft.Y + bottomright.Y) / 2;
                else if ((textAlignment & TextAlignment.Bottom) != 0) at.Y = bottomright.Y;
                font.DrawString(at, text, textAlignment, textColor);

            }
            // Children draw after the parent's image and text, so they appear on top of it.
            foreach (IGUIWidget child in this.Children)
            {
                child.Draw(gameTime, sb);
            }
        }
    }
}
