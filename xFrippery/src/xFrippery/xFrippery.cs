using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace xFrippery
{
    /// <summary>
    /// Defines the Main GUI Engine.
    /// </summary>
    public class xFrippery
    {
		public ControlCollection Controls
		{
			get
			{
				return mobjControls;
			}
			set
			{
				mobjControls = value;
			}
		}

        /// <summary>
        /// Finds the first top-level control whose hit test returns a visible, named control,
        /// records the button and that control's name for the later click check, and stops there.
        /// Unnamed or hidden hits are skipped and the search moves on to the next top-level
        /// control. A press that reaches no named control clears the earlier record.
        /// </summary>
        public void DoMouseDown(object sender, MouseButtons b, Vector2 pos)
        {
            IControl theControl;
            Vector2 p;
            mobjMouseButtonDown = MouseButtons.None;
            mobjMouseButtonDownOnControlID = string.Empty;
            foreach (Control c in mobjControls)
            {
                theControl = c.GetControlFromPoint(pos.X, pos.Y);
                if (theControl != null && theControl.Visible && theControl.Name != string.Empty)
                {
                    // The client point is computed but the handler still receives the screen
                    // position.
                    p = theControl.PointToClient(new Vector2(pos.X, pos.Y));

                    mobjMouseButtonDown = b;
                    mobjMouseButtonDownOnControlID = theControl.Name;
                    theControl.DoMouseDown(sender, b, pos);
                    return;
                }
            }
        }

        public void DoMouseMove(object sender, MouseButtons b, Vector2 pos)
        {
            IControl theControl;
            Vector2 p;
            foreach (Control c in mobjControls)
            {
                theControl = c.GetControlFromPoint(pos.X, pos.Y);
                if (theControl != null && theControl.Visible && theControl.Name != string.Empty)
                {
                    p = theControl.PointToClient(new Vector2(pos.X, pos.Y));
                    theControl.DoMouseMove(sender, b, pos);
                    return;
                }
            }
        }

        /// <summary>
        /// A click is raised only when the release lands on a control with the same name and the
        /// same button value that the last press recorded. The recorded press is not cleared
        /// here, so a later release over that control, with no press between, can click again.
        /// </summary>
        public void DoMouseUp(object sender, MouseButtons b, Vector2 pos)
        {
            IControl theControl;
            Vector2 p;
            foreach (Control c in mobjControls)
            {
                theControl = c.GetControlFromPoint(pos.X, pos.Y);
                if (theControl != null && theControl.Visible && theControl.Name != string.Empty)
                {
                    p = theControl.PointToClient(new Vector2(pos.X, pos.Y));
                    if (mobjMouseButtonDown == b)
                    {
                        if (mobjMouseButtonDownOnControlID == theControl.Name)
                        {
                            theControl.DoClick(sender, b, pos);
                        }
                    }
                    return;
                }
            }
        }

        protected internal ControlCollection mobjControls = new ControlCollection();

        /// <summary>
        /// Holds the button of the last press when it reached a named control, or None before any
        /// press and after a press that reached none.
        /// </summary>
        private MouseButtons mobjMouseButtonDown = MouseButtons.None;
        private string mobjMouseButtonDownOnControlID = string.Empty;
    }
}
