using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace xFrippery
{
    /// <summary>
    /// Defines the required common fields and methods to make a control.
    /// </summary>
    public interface IControl : ICloneable
    {
        /// <summary>
        /// Identifies the control by string within the Gui.
        /// </summary>
        string Name { get; set; }

        #region Mouse methods
        /// <summary>
        /// Performs mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="b"></param>
        /// <param name="pos"></param>
        void DoMouseDown(object sender, MouseButtons b, Vector2 pos);
        /// <summary>
        /// performs mouse move event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="b"></param>
        /// <param name="pos"></param>
        void DoMouseMove(object sender, MouseButtons b, Vector2 pos);
        /// <summary>
        /// performs mouse up event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="b"></param>
        /// <param name="pos"></param>
        void DoMouseUp(object sender, MouseButtons b, Vector2 pos);
        /// <summary>
        /// performs event for clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="b"></param>
        /// <param name="pos"></param>
        void DoClick(object sender, MouseButtons b, Vector2 pos);
        /// <summary>
        /// mouse down event handler
        /// </summary>
		event MouseDownEventHandler MouseDown;
        /// <summary>
        /// mouse move event handler
        /// </summary>
		event MouseMoveEventHandler MouseMove;
        /// <summary>
        /// mouse up event handler
        /// </summary>
		event MouseUpEventHandler MouseUp;
        #endregion

        /// <summary>
        /// click event handler
        /// </summary>
		event ClickEventHandler Click;

		/// <summary>
		/// Key events that carry the key value.
		/// </summary>
		event KeyUpEventHandler KeyUp;
        event KeyDownEventHandler KeyDown;
        event KeyClickEventHandler KeyClick;
		/// <summary>
		/// called when control is resized horizontally
		/// </summary>
		event WidthEventHandler WidthChanged;
        
	 /// <summary>
	 /// called when control is resized vertically
	 /// </summary>
		event HeightEventHandler HeightChanged;
		/// <summary>
		/// called when control is resized
		/// </summary>
		event BoundsEventHandler BoundsChanged;

		/// <summary>
		/// Determines the owning control that will be used when we calculate screen position.
		/// </summary>
        IControl Parent { get; set; }
        /// <summary>
        /// determines if this render state will be rendered.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Set the anchor for the control to its relevant control edge.
        /// </summary>
        AnchorStyles Anchor { get; set; }
        /// <summary>
        /// The child controls; LoadControl sets each child's Parent to the owner.
        /// </summary>
        ControlCollection Children { get; set; }

        #region Rectangle dependent properties
        /// <summary>
        /// Set the Width for the control.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Height, Top and Left are the other parts of Bounds; the loader sets only Bounds.
        /// </summary>
        int Height { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        /// <summary>
        /// Set once by the loader from the combined bounds and position elements, each defaulting
        /// to zero.
        /// </summary>
        Rectangle Bounds { get; set; }
        #endregion

        #region Screen & Client translations.
        /// <summary>
        /// recalulates the point from the client to screen coordinates
        /// </summary>
        /// <param name="Pt"></param>
        /// <returns></returns>
        Vector2 PointToScreen(Vector2 Pt);
        /// <summary>
        /// returns control if it is within the constraints of the bounds.
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        IControl GetControlFromPoint(float X, float Y);

        /// <summary>
        /// recalulates the point from the screen to client coordinates
        /// </summary>
        /// <param name="Pt"></param>
        /// <returns></returns>
        Vector2 PointToClient(Vector2 Pt);
        #endregion

		/// <summary>
		/// enables the control to be moved to the front of its other children
		/// </summary>
        void MoveToFront();
        /// <summary>
        /// enables the control to be moved to the back of its other children
        /// </summary>
        void MoveToBack();

		//data = Control type, Controlspecific stuff on the child XML data of the xml structure.
		//To load controls specific to this XMLs data.<Datahere>data,already parse printable all elements</Datahere>
        /// <summary>
        /// This contains the child XML as a XML string to be incorporated within the loading of the control.
        /// </summary>
        string Data { get; set; }
    }
}
