using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicEditor.Interfaces
{
    /// <summary>
    /// Widgets held by the GUI renderer; each is updated with the editor and drawn into the shared
    /// batch every frame.
    /// </summary>
    public interface IGUIWidget
    {
        void Update(Editor game, GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch sb);
    }
}
