using Microsoft.Xna.Framework;

namespace xFripperyXNA
{
    /// <summary>
    /// The basic control: a rectangle relative to its parent that holds child controls, anchors
    /// them when it is resized, finds the control under a screen point and raises the mouse events.
    /// </summary>
    public class Control : IControl
    {
        #region Fields
        /// <summary>
        /// The child controls, later ones in front; derived widgets walk this list directly.
        /// </summary>
        protected internal ControlCollection children;
        private string name = string.Empty;
        private string data = string.Empty;
        private bool visible = true;
        private IControl parent;
        private AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Left;
        private Rectangle bounds = Rectangle.Empty;
        #endregion

        public Control()
        {
            children = new ControlCollection(this);
        }

        #region Events
        public event MouseDownEventHandler MouseDown;
        public event MouseMoveEventHandler MouseMove;
        public event MouseUpEventHandler MouseUp;
        public event ClickEventHandler Click;
        // The key events are declared for IControl; nothing in the library raises them.
        public event KeyUpEventHandler KeyUp;
        public event KeyDownEventHandler KeyDown;
        public event KeyClickEventHandler KeyClick;
        public event WidthEventHandler WidthChanged;
        public event HeightEventHandler HeightChanged;
        public event BoundsEventHandler BoundsChanged;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public IControl Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public ControlCollection Children
        {
            get { return children; }
            set { children = value; }
        }

        public AnchorStyles Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }

        public int Left
        {
            get { return bounds.X; }
            set { Bounds = new Rectangle(value, bounds.Y, bounds.Width, bounds.Height); }
        }

        public int Top
        {
            get { return bounds.Y; }
            set { Bounds = new Rectangle(bounds.X, value, bounds.Width, bounds.Height); }
        }

        public int Width
        {
            get { return bounds.Width; }
            set { Bounds = new Rectangle(bounds.X, bounds.Y, value, bounds.Height); }
        }

        public int Height
        {
            get { return bounds.Height; }
            set { Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, value); }
        }

        /// <summary>
        /// The position relative to the parent and the size. A new size first moves or stretches
        /// the children by their anchors; then WidthChanged, HeightChanged and BoundsChanged are
        /// raised for the parts that changed.
        /// </summary>
        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                Rectangle old = bounds;
                if (value == old) return;
                bounds = value;

                int dw = value.Width - old.Width;
                int dh = value.Height - old.Height;
                if (dw != 0 || dh != 0)
                {
                    foreach (IControl c in children)
                    {
                        Rectangle r = c.Bounds;
                        // A child anchored right keeps its distance from the right edge, and one
                        // anchored left and right stretches with it; likewise top and bottom.
                        if ((c.Anchor & AnchorStyles.Right) != 0)
                        {
                            if ((c.Anchor & AnchorStyles.Left) != 0) r.Width += dw; else r.X += dw;
                        }
                        if ((c.Anchor & AnchorStyles.Bottom) != 0)
                        {
                            if ((c.Anchor & AnchorStyles.Top) != 0) r.Height += dh; else r.Y += dh;
                        }
                        c.Bounds = r;
                    }
                }

                if (dw != 0 && WidthChanged != null) WidthChanged(this, value.Width, old.Width);
                if (dh != 0 && HeightChanged != null) HeightChanged(this, value.Height, old.Height);
                if (BoundsChanged != null) BoundsChanged(this, value, old);
            }
        }
        #endregion

        #region Screen & Client translations.
        /// <summary>
        /// Adds this control's position and then each parent's, up to the top-level control.
        /// </summary>
        public Vector2 PointToScreen(Vector2 Pt)
        {
            Vector2 p = new Vector2(Pt.X + Left, Pt.Y + Top);
            return parent == null ? p : parent.PointToScreen(p);
        }

        public Vector2 PointToClient(Vector2 Pt)
        {
            Vector2 p = parent == null ? Pt : parent.PointToClient(Pt);
            return new Vector2(p.X - Left, p.Y - Top);
        }

        public Vector2 PointToScreen(float x, float y)
        {
            return PointToScreen(new Vector2(x, y));
        }

        public Vector2 PointToClient(float x, float y)
        {
            return PointToClient(new Vector2(x, y));
        }

        /// <summary>
        /// Takes a screen point and returns the front-most, deepest visible child under it, this
        /// control when no child is, or null when the point lies outside this control.
        /// </summary>
        public IControl GetControlFromPoint(float X, float Y)
        {
            Vector2 p = PointToClient(new Vector2(X, Y));
            if (p.X < 0 || p.Y < 0 || p.X >= Width || p.Y >= Height) return null;

            // A hidden control hides its whole subtree, as in drawing, so its children are not
            // looked at.
            if (visible)
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    if (!children[i].Visible) continue;
                    IControl c = children[i].GetControlFromPoint(X, Y);
                    if (c != null) return c;
                }
            }
            return this;
        }
        #endregion

        /// <summary>
        /// Moves this control within its parent's children; a control without a parent stays put.
        /// </summary>
        public void MoveToFront()
        {
            if (parent != null) parent.Children.MoveToFront(this);
        }

        public void MoveToBack()
        {
            if (parent != null) parent.Children.MoveToBack(this);
        }

        /// <summary>
        /// Copies the control with clones of its children under the copy. The copy keeps the
        /// parent reference and event handlers but is not added to the parent's children.
        /// </summary>
        public object Clone()
        {
            Control c = (Control)MemberwiseClone();
            c.children = new ControlCollection(c);
            foreach (IControl child in children)
            {
                IControl copy = (IControl)child.Clone();
                copy.Parent = c;
                c.children.Add(copy);
            }
            return c;
        }

        #region Mouse methods
        public void RaiseMouseDown(object sender, MouseButtons b, Vector2 pos)
        {
            if (MouseDown != null) MouseDown(sender, b, pos);
        }

        public void RaiseMouseMove(object sender, MouseButtons b, Vector2 pos)
        {
            if (MouseMove != null) MouseMove(sender, b, pos);
        }

        public void RaiseMouseUp(object sender, MouseButtons b, Vector2 pos)
        {
            if (MouseUp != null) MouseUp(sender, b, pos);
        }

        public void RaiseClick(object sender, MouseButtons b, Vector2 pos)
        {
            if (Click != null) Click(sender, b, pos);
        }
        #endregion
    }
}
