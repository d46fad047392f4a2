/*
 * Contract that each GUI element meets so the loader, search and input code can work with any
 * control type. GUIReader sets Name, Anchor, Bounds, Data, Parent and Children, and Helpers reads
 * Name and Children. xFrippery routes mouse input through GetControlFromPoint, Visible, Name and
 * the Raise methods.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace xFripperyXNA
{
    public interface IControl : ICloneable
    {
        AnchorStyles Anchor { get; set; }

        int Height { get; set; }
        int Width { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        Rectangle Bounds { get; set; }

        Vector2 PointToScreen(Vector2 Pt);
        Vector2 PointToClient(Vector2 Pt);
        Vector2 PointToScreen(float x, float y);
        Vector2 PointToClient(float x, float y);

        void MoveToFront();
        void MoveToBack();

        string Data { get; set; }
        string Name { get; set; }
        void RaiseMouseDown(object sender, MouseButtons b, Vector2 pos);
        void RaiseMouseMove(object sender, MouseButtons b, Vector2 pos);
        void RaiseMouseUp(object sender, MouseButtons b, Vector2 pos);
        void RaiseClick(object sender, MouseButtons b, Vector2 pos);
        /// <summary>
        /// xFrippery treats a null result as no hit and moves on to the next top-level control.
        /// </summary>
        IControl GetControlFromPoint(float X, float Y);
        /// <summary>
        /// GUIReader adds to Children directly after new T(), so a fresh instance must already
        /// return a non-null collection.
        /// </summary>
        ControlCollection Children { get; set; }
        IControl Parent { get; set; }
        bool Visible { get; set; }

        #region Events

        event ClickEventHandler Click;
        event MouseDownEventHandler MouseDown;
        event MouseMoveEventHandler MouseMove;
        event MouseUpEventHandler MouseUp;
        event KeyUpEventHandler KeyUp;
        event KeyDownEventHandler KeyDown;
        event KeyClickEventHandler KeyClick;
        event WidthEventHandler WidthChanged;
        event HeightEventHandler HeightChanged;
        event BoundsEventHandler BoundsChanged;

        #endregion

    }
}
