/*
 * Gives GUI controls a texture that is looked up by name and drawn with a source rectangle and
 * tint, and passes Update and Draw down the tree of children. Setting TextureName marks the
 * texture stale. Each Update then retries the lookup in the editor's guiTextures until the name is
 * found, and stops looking after that. Draw converts the widget's Left and Top to screen space
 * through its parent and draws the widget before its children, so the children appear on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using BasicEditor;
using BasicEditor.Interfaces;
using xFrippery;

namespace BasicEditor.Classes
{
    public class GUIWidget : Control, IGUIWidget
    {
        private Texture2D tex = null;
        private Rectangle sourceRectangle = Rectangle.Empty;
        private Color color = Color.White;
        private string textureName=string.Empty;
        /// <summary>
        /// Starts true so the first Update resolves textureName; it stays true while the name is
        /// missing from guiTextures, so the lookup repeats every frame.
        /// </summary>
        private bool textureNeedsUpdate = true;

        public virtual void Initilize()
        {

        }       
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        public Rectangle SourceRectangle
        {
            get { return sourceRectangle; }
            set { sourceRectangle = value; }
        }
        public Texture2D Texture
        {
            get { return tex; }
            set { tex = value; }
        }
        public string TextureName
        {
            get { return textureName; }
            set { textureName = value; textureNeedsUpdate = true; }
        }
        
        public GUIWidget()
        {

        }
        public virtual void Update(Editor game, GameTime gameTime)
        {
            if (textureNeedsUpdate)
            {
                if (game.guiTextures.ContainsKey(textureName))
                {
                    Texture = game.guiTextures[textureName];
                    textureNeedsUpdate = false;
                }
            }
            foreach (IGUIWidget child in children)
            {
                child.Update(game, gameTime);
            }
        }
        public virtual void Draw(GameTime gameTime, SpriteBatch sb)
        {
            Draw(this, gameTime, sb);
        }
        /// <summary>
        /// A hidden widget skips both its own texture and all of its children; a visible widget
        /// with no texture still draws its children.
        /// </summary>
        protected virtual void Draw(IGUIWidget c, GameTime gameTime, SpriteBatch sb)
        {
            if (Visible)
            { 
                if (Texture != null)
                {
                    Vector2 p = new Vector2(Left, Top);
                    if (Parent != null)
                    {
                        p = Parent.PointToScreen(new Vector2(Left, Top));
                    }
                    Rectangle screenRect = new Rectangle((int)p.X, (int)p.Y, Width, Height);
                    sb.Draw(Texture, screenRect, sourceRectangle, color);
                }

                foreach (IGUIWidget child in children)
                {
                    child.Draw(gameTime, sb);
                }
            }
        }
    }
}
