/*
 * Contract for a desktop element that updates with the game and draws through a shared
 * SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Zider.Classes;

namespace Zider.Interfaces
{
    public interface IDesktopComponent
    {
        void Update(ZiderGame game, GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch sb);
        /// <summary>
        /// The GUIWidget this component exposes.
        /// </summary>
        GUIWidget Widget { get; }
    }
}
