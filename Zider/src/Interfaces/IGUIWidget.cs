/*
 * Contract for a GUI widget that combines a textured area (colour, texture, source rectangle) with
 * a text label, and is initialised, updated and drawn by the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Nuclex.Fonts;

namespace Zider.Interfaces
{
    public interface IGUIWidget
    {
        Color Color { get; set; }
        Rectangle SourceRectangle { get; set; }
        Texture2D Texture { get; set; }
        string TextureName { get; set; }
        /// <summary>
        /// Unlike ICommand.Initialize, this takes the ZiderGame instance.
        /// </summary>
        void Initilize(ZiderGame game);
        void Update(ZiderGame game, GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch sb);

        /// <summary>
        /// Text members, kept apart from the texture members above.
        /// </summary>
        Color TextColor { get; set; }
        BitmapFont Font { get; set; }
        TextAlignment TextAlignment { get; set; }
        string Text { get; set; }
    }
}
