using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using xFripperyXNA;
using Zider.Components;
using Zider.Interfaces;

namespace Zider.Commands
{
    /// <summary>
    /// Editor command that moves the pointer with the mouse and routes the mouse to the desktop
    /// widgets through an xFrippery engine. While the pointer is over a widget the input is
    /// handled here, so the commands after it (the block editor) do not paint through the panel.
    /// </summary>
    public class GUIInput : ICommand
    {
        protected internal InputManager inputManager;
        private CommandResult result = CommandResult.Continue;
        private xFripperyXNA.xFrippery engine = new xFripperyXNA.xFrippery();
        private MouseState previous;

        public GUIInput(InputManager im)
        {
            inputManager = im;
        }

        public InputManager InputManager
        {
            get { return inputManager; }
        }

        public CommandResult Result
        {
            get { return result; }
        }

        #region ICommand Members

        public void Initialize()
        {
        }

        public void Update(GameTime gameTime)
        {
            ZiderGame game = inputManager.Engine;
            MouseState mouse = Mouse.GetState();
            Vector2 pos = new Vector2(mouse.X, mouse.Y);
            game.PointerPosition = pos;

            // The engine works on the desktop's widgets as they are this frame.
            engine.Controls.Clear();
            bool overWidget = false;
            foreach (IDesktopComponent dc in game.GUI.Desktop.Values)
            {
                engine.Controls.Add(dc.Widget);
                if (dc.Widget.GetControlFromPoint(mouse.X, mouse.Y) != null) overWidget = true;
            }

            if (pos.X != previous.X || pos.Y != previous.Y)
                engine.DoMouseMove(this, Held(mouse), pos);
            Route(mouse.LeftButton, previous.LeftButton, MouseButtons.Left, pos);
            Route(mouse.RightButton, previous.RightButton, MouseButtons.Right, pos);
            Route(mouse.MiddleButton, previous.MiddleButton, MouseButtons.Middle, pos);
            previous = mouse;

            result = overWidget ? CommandResult.Handled : CommandResult.Continue;
        }

        #endregion

        private void Route(ButtonState now, ButtonState before, MouseButtons b, Vector2 pos)
        {
            if (now == ButtonState.Pressed && before == ButtonState.Released)
                engine.DoMouseDown(this, b, pos);
            else if (now == ButtonState.Released && before == ButtonState.Pressed)
                engine.DoMouseUp(this, b, pos);
        }

        private static MouseButtons Held(MouseState mouse)
        {
            if (mouse.LeftButton == ButtonState.Pressed) return MouseButtons.Left;
            if (mouse.RightButton == ButtonState.Pressed) return MouseButtons.Right;
            if (mouse.MiddleButton == ButtonState.Pressed) return MouseButtons.Middle;
            return MouseButtons.None;
        }
    }
}
