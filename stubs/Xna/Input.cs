// Stand-in for the XNA Framework 1.0 input types. Their state comes from the standard input
// lines that StandIn.cs reads; see the README for the line format.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public enum Keys
    {
        Back = 8, Enter = 13, Space = 32, Home = 36,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 112, LeftShift = 160, RightShift = 161,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191,
        OemTilde = 192, OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222
    }

    /// <summary>The keys held during one frame.</summary>
    public struct KeyboardState
    {
        private Keys[] keys;

        public KeyboardState(params Keys[] keys) { this.keys = keys == null ? new Keys[0] : (Keys[])keys.Clone(); }

        public bool IsKeyDown(Keys key) { return keys != null && Array.IndexOf(keys, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
        public Keys[] GetPressedKeys() { return keys == null ? new Keys[0] : (Keys[])keys.Clone(); }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return StandIn.keyboard; }
    }

    /// <summary>The mouse position and buttons.</summary>
    public struct MouseState
    {
        private int x, y;
        private ButtonState left, right, middle;

        /// <summary>
        /// scrollWheel is ignored, unlike XNA, which reports it as ScrollWheelValue.
        /// </summary>
        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton, ButtonState rightButton)
        {
            this.x = x;
            this.y = y;
            left = leftButton;
            middle = middleButton;
            right = rightButton;
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }
        public ButtonState LeftButton { get { return left; } }
        public ButtonState RightButton { get { return right; } }
        public ButtonState MiddleButton { get { return middle; } }
    }

    public static class Mouse
    {
        public static MouseState GetState() { return StandIn.mouse; }
    }

    public struct GamePadButtons
    {
        private ButtonState back;
        internal GamePadButtons(ButtonState back) { this.back = back; }
        public ButtonState Back { get { return back; } }
    }

    /// <summary>The game pad: only Back is ever reported pressed (the `pad back` line).</summary>
    public struct GamePadState
    {
        private GamePadButtons buttons;
        internal GamePadState(GamePadButtons buttons) { this.buttons = buttons; }
        public GamePadButtons Buttons { get { return buttons; } }
    }

    public static class GamePad
    {
        /// <summary>
        /// playerIndex is ignored, so every player sees the same Back state, and no other button is
        /// ever pressed.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(new GamePadButtons(StandIn.padBack ? ButtonState.Pressed : ButtonState.Released));
        }
    }
}
