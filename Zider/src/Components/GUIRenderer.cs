using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Zider.Interfaces;

namespace Zider.Components
{
    /// <summary>
    /// This component control the rendering of the gui
    /// </summary>
    public class GUIRenderer : DrawableGameComponent
    {
        /// <summary>
        /// Gets the desktop dictionary(container) containing the GUI info
        /// </summary>
        public Dictionary<string, IDesktopComponent> Desktop
        {
            get { return desktop; }
        }
        /// <summary>
        /// Removes all elements from the desktop
        /// </summary>
        public void Clear()
        {
            desktop.Clear();
        }
        /// <summary>
        /// Adds an element to the desktop
        /// </summary>
        public void Add(string name, IDesktopComponent dc)
        {
            // Names must be unique, because Dictionary.Add throws on a duplicate key.
            desktop.Add(name, dc);
        }
        /// <summary>
        /// Dictionary to contain all GUI component
        /// </summary>
        private Dictionary<string, IDesktopComponent> desktop = new Dictionary<string, IDesktopComponent>();
        /// <summary>
        /// The spritebatch to use when rendering the GUI
        /// </summary>
        protected internal SpriteBatch sb;
        /// <summary>
        /// The game this component is a part of
        /// </summary>
        protected internal ZiderGame game;

        public GUIRenderer(ZiderGame game)
            : base(game)
        {
            this.game = game;
        }

        /// <summary>
        /// Allows the component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Created here, not in the constructor, because it needs the graphics device. Draw
            // relies on Initialize having run first.
            sb = new SpriteBatch(GraphicsDevice);

        }

        /// <summary>
        /// Allows the component to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // Elements must not add or remove desktop entries during their Update. Changing a
            // dictionary while enumerating it throws InvalidOperationException.
            foreach (string t in desktop.Keys) { desktop[t].Update(game, gameTime); }
            base.Update(gameTime);
        }

        /// <summary>
        /// Allows the component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            // All elements share one alpha-blended batch. Their draw order follows dictionary
            // enumeration, not necessarily the order they were added.
            sb.Begin(SpriteBlendMode.AlphaBlend);

            foreach (string t in desktop.Keys) { desktop[t].Draw(gameTime, sb); }

            sb.End();
            base.Draw(gameTime);
        }
    }
}
