using Microsoft.Xna.Framework;


namespace xGameConsoleXNA
{
    /// <summary>
    /// A delegate that is used by <c>CommandManager.RenderConsole</c>.
    /// This delegate is called whenever <c>CommandManager.RenderConsole</c>
    /// is called so the drawing code is entered via this delegate.
    /// </summary>
    /// <param name="gameTime">Represents the time used that can be used for various movements</param>
    public delegate void RenderConsole(GameTime gameTime);
}
