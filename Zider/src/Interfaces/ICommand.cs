/*
 * Contract for a command that exposes a CommandResult and is advanced each frame by GameTime.
 */
using Microsoft.Xna.Framework;

namespace Zider.Interfaces
{
    public interface ICommand
    {
        CommandResult Result { get; }
        void Initialize();
        void Update(GameTime gameTime);
    }
}
