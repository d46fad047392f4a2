// Stand-in for the XNA Framework 1.0 input types. Their state comes from the standard input
// lines that StandIn.cs reads; see the README for the line format.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public enum Keys
    {
        None = 0, Back = 8, Tab = 9, Enter = 13, Pause = 19, CapsLock = 20, Escape = 27, Space = 32,
        PageUp = 33, PageDown = 34, End = 35, Home = 36, Left = 37, Up = 38, Right = 39, Down = 40,
        Select = 41, Print = 42, Execute = 43, PrintScreen = 44, Insert = 45, Delete = 46, Help = 47,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftWindows = 91, RightWindows = 92, Apps = 93, Sleep = 95,
        NumPad0 = 96, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 106, Add = 107, Separator = 108, Subtract = 109, Decimal = 110, Divide = 111,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        NumLock = 144, Scroll = 145,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191,
        OemTilde = 192, OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222,
        Oem8 = 223, OemBackslash = 226
    }

    /// <summary>The keys held during one frame.</summary>
    public struct KeyboardState
    {
        private Keys[] keys;

        public KeyboardState(params Keys[] keys) { this.keys = keys == null ? new Keys[0] : (Keys[])keys.Clone(); }

        public bool IsKeyDown(Keys key) { return keys != null && Array.IndexOf(keys, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
        public Keys[] GetPressedKeys() { return keys == null ? new Keys[0] : (Keys[])keys.Clone(); }
        public ButtonState this[Keys key] { get { return IsKeyDown(key) ? ButtonState.Pressed : ButtonState.Released; } }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return StandIn.keyboard; }
        public static KeyboardState GetState(PlayerIndex playerIndex) { return StandIn.keyboard; }
    }

    /// <summary>The mouse position and buttons.</summary>
    public struct MouseState
    {
        private int x, y, wheel;
        private ButtonState left, right, middle;

        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton, ButtonState rightButton)
        {
            this.x = x;
            this.y = y;
            wheel = scrollWheel;
            left = leftButton;
            middle = middleButton;
            right = rightButton;
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }
        public int ScrollWheelValue { get { return wheel; } }
        public ButtonState LeftButton { get { return left; } }
        public ButtonState RightButton { get { return right; } }
        public ButtonState MiddleButton { get { return middle; } }
        public ButtonState XButton1 { get { return ButtonState.Released; } }
        public ButtonState XButton2 { get { return ButtonState.Released; } }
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
        public ButtonState Start { get { return ButtonState.Released; } }
        public ButtonState A { get { return ButtonState.Released; } }
        public ButtonState B { get { return ButtonState.Released; } }
        public ButtonState X { get { return ButtonState.Released; } }
        public ButtonState Y { get { return ButtonState.Released; } }
    }

    /// <summary>The game pad: only Back is ever reported pressed (the `pad back` line).</summary>
    public struct GamePadState
    {
        private GamePadButtons buttons;
        internal GamePadState(GamePadButtons buttons) { this.buttons = buttons; }
        public GamePadButtons Buttons { get { return buttons; } }
        public bool IsConnected { get { return true; } }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(new GamePadButtons(StandIn.padBack ? ButtonState.Pressed : ButtonState.Released));
        }
    }
}
