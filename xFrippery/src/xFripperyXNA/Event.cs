/*
 * Delegate signatures for the IControl events. Mouse handlers get the buttons as MouseButtons
 * flags and a position, key handlers get one key, and size handlers get the new value first and
 * the old one second.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace xFripperyXNA
{
    public delegate void ClickEventHandler(object sender, MouseButtons b, Vector2 pos);
    public delegate void MouseDownEventHandler(object sender, MouseButtons b, Vector2 pos);
    public delegate void MouseMoveEventHandler(object sender, MouseButtons b, Vector2 pos);
    public delegate void MouseUpEventHandler(object sender, MouseButtons b, Vector2 pos);
    public delegate void KeyUpEventHandler(object sender, Keys e);
    public delegate void KeyDownEventHandler(object sender, Keys e);
    public delegate void KeyClickEventHandler(object sender, Keys e);
    public delegate void WidthEventHandler(object sender, int value, int oldvalue);
    public delegate void HeightEventHandler(object sender, int value, int oldvalue);
    public delegate void BoundsEventHandler(object sender, Rectangle value, Rectangle oldvalue);
}
