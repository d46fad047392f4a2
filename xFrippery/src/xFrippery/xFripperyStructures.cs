using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace xFrippery
{
    /// <summary>
    /// Defines the Event Delegate that will handle the Click event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    public delegate void ClickEventHandler(object sender);
    /// <summary>
    /// Defines the Event Delegate that will handle the Width Change event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    public delegate void WidthEventHandler(object sender, int value, int oldvalue);
    /// <summary>
    /// Defines the Event Delegate that will handle the Height Change event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    public delegate void HeightEventHandler(object sender, int value, int oldvalue);
    /// <summary>
    /// Defines the Event Delegate that will handle the Bounds Change event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    public delegate void BoundsEventHandler(object sender, Rectangle value, Rectangle oldvalue);
    /// <summary>
    /// Defines the Event Delegate that will handle the Mouse Down event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="b">Button this event was triggered for.</param>
    /// <param name="pos">Position in the Control where this event was triggered.</param>
    public delegate void MouseDownEventHandler(object sender, MouseButtons b, Vector2 pos);
    /// <summary>
    /// Defines the Event Delegate that will handle the Mouse Move event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="b">Button this event was triggered for.</param>
    /// <param name="pos">Position in the Control where this event was triggered.</param>
    public delegate void MouseMoveEventHandler(object sender, MouseButtons b, Vector2 pos);
    /// <summary>
    /// Defines the Event Delegate that will handle the Mouse Up event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="b">Button this event was triggered for.</param>
    /// <param name="pos">Position in the Control where this event was triggered.</param>
    public delegate void MouseUpEventHandler(object sender, MouseButtons b, Vector2 pos);
    /// <summary>
    /// Defines the Event Delegate that will handle the Key Up event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="e">Button this event was triggered for.</param>
    public delegate void KeyUpEventHandler(object sender, Keys e);
    /// <summary>
    /// Defines the Event Delegate that will handle the Key Down event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="e">Button this event was triggered for.</param>
    public delegate void KeyDownEventHandler(object sender, Keys e);
    /// <summary>
    /// Defines the Event Delegate that will handle the Key Click event.
    /// </summary>
    /// <param name="sender">Object sending the event.</param>
    /// <param name="e">Button this event was triggered for.</param>
    public delegate void KeyClickEventHandler(object sender, Keys e);

	/// <summary>
	/// Defines the bitmap identifiers for mouse buttons.
	/// </summary>
    [Flags]
    public enum MouseButtons
    {
        /// <summary>
        /// No mouse button was pressed.
        /// </summary>
        None = 0,
        /// <summary>
        /// The left mouse button was pressed.
        /// </summary>
        Left = 1,
        /// <summary>
        /// The right mouse button was pressed.
        /// </summary>
        Right = 2,
        /// <summary>
        /// The middle mouse button was pressed.
        /// </summary>
        Middle = 4,
        /// <summary>
        /// The first XBUTTON was clicked.
        /// </summary>
        XButton1 = 8,
        /// <summary>
        /// The second XBUTTON was clicked.
        /// </summary>
        XButton2 = 16
    }
}
