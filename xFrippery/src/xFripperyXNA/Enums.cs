/*
 * Bit flags combined with |; GUIReader builds Anchor by OR-ing one flag per side.
 */
using System;

namespace xFripperyXNA
{
    [Flags]
    public enum MouseButtons
    {
        None = 0,
        Left = 1,
        Right = 2,
        Middle = 4,
        XButton1 = 8,
        XButton2 = 16
    }

    [Flags]
    public enum AnchorStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        All = 9
    }
}
