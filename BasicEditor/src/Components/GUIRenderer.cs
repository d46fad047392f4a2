using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xFrippery;
using BasicEditor.Interfaces;
using BasicEditor.Classes;
using BasicEditor.Collections;

namespace BasicEditor.Components
{
    /// <summary>
    /// Updates and draws every widget in Desktop. Widgets are held under a string key the caller
    /// chooses.
    /// </summary>
    public class GUIRenderer : DrawableGameComponent
    {
        /// <summary>
        /// stores the gui is parsed and created.
        /// </summary>
        private Dictionary<string, IGUIWidget> desktop = new Dictionary<string, IGUIWidget>(); 

        /// <summary>
        /// The SpriteBatch component for rendering 2D sprites.
        /// </summary>
        protected internal SpriteBatch sb;

        protected internal Editor editor;

        public Dictionary<string, IGUIWidget> Desktop
        {
            get
            {
                return desktop;
            }
        }

        public GUIRenderer(Editor game)
            : base(game)
        {
            editor = game;
        }

        /// <summary>
        /// The component is initialized
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            sb = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// We update all the gui widgets we hold
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Dictionary enumeration throws InvalidOperationException if a widget adds or removes
            // Desktop entries during this loop.
            foreach (string key in desktop.Keys)
            {
                desktop[key].Update(this.editor, gameTime);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws each gui widget that we hold
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // All widgets share one batch, so they draw in Desktop's enumeration order, with later
            // ones over earlier ones. A widget must not call Begin or End on sb itself.
            sb.Begin(SpriteBlendMode.AlphaBlend);

            foreach (string key in desktop.Keys)//draw each widget we have
            {
                desktop[key].Draw(gameTime, sb);
            }

            sb.End();
            base.Draw(gameTime);
        }
    }
}
