/*
 * Routes mouse input to the top-level controls in Controls and turns a press and release into a
 * click. Each handler scans the list from index 0 and asks each control for the control under the
 * point. It acts only on the first hit that is visible and has a non-empty name. DoMouseDown
 * records the button and that control's name, and DoMouseUp reads them to decide whether to raise
 * Click.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace xFripperyXNA
{
    public class xFrippery
    {
        protected internal ControlCollection controls = new ControlCollection();
        private MouseButtons mouseButtonDown = MouseButtons.None;
        private string mouseButtonDownOnControlName = string.Empty;

        public ControlCollection Controls
        {
            get { return controls; }
            set { controls = value; }
        }

        /// <summary>
        /// Remembers which button went down and on which control's name, so DoMouseUp can decide
        /// whether to raise a click. A press that reaches no named control forgets the earlier one.
        /// </summary>
        public void DoMouseDown(object sender, MouseButtons b, Vector2 pos)
        {
            IControl c;
            mouseButtonDown = MouseButtons.None;
            mouseButtonDownOnControlName = string.Empty;
            // The loop casts each member to Control, so every entry in the list must be a Control
            // or the cast throws.
            foreach (Control ctrl in controls)
            {
                c = ctrl.GetControlFromPoint(pos.X, pos.Y);
                if (c != null && c.Visible && c.Name != string.Empty)
                {
                    Vector2 p = c.PointToClient(new Vector2(pos.X, pos.Y));
                    mouseButtonDown = b;
                    mouseButtonDownOnControlName = c.Name;
                    c.RaiseMouseDown(sender, b, pos);
                    break;
                }
            }
        }

        public void DoMouseMove(object sender, MouseButtons b, Vector2 pos)
        {
            IControl c;
            foreach (Control ctrl in controls)
            {
                c = ctrl.GetControlFromPoint(pos.X, pos.Y);
                if (c != null && c.Visible && c.Name != string.Empty)
                {
                    Vector2 p = c.PointToClient(new Vector2(pos.X, pos.Y));
                    c.RaiseMouseMove(sender, b, pos);
                    break;
                }
            }
        }

        /// <summary>
        /// The recorded press is not cleared here, so a second release without a new press can
        /// raise Click again.
        /// </summary>
        public void DoMouseUp(object sender, MouseButtons b, Vector2 pos)
        {
            IControl c;
            foreach (Control ctrl in controls)
            {
                c = ctrl.GetControlFromPoint(pos.X, pos.Y);
                if (c != null && c.Visible && c.Name != string.Empty)
                {
                    Vector2 p = c.PointToClient(new Vector2(pos.X, pos.Y));
                    c.RaiseMouseUp(sender, b, pos);
                    // The buttons must match exactly, so a press of Left followed by a release of
                    // Left | Right raises no click. Matching is by name: if two controls share a
                    // name, pressing one and releasing over the other clicks the second.
                    if (mouseButtonDown == b)
                    {
                        if (mouseButtonDownOnControlName == c.Name)
                        {
                            c.RaiseClick(sender, b, pos);
                        }
                    }
                    break;
                }
            }
        }
    }
}
