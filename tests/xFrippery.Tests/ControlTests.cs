/*
 * Checks hit testing, coordinate conversion, resize anchoring with change events, and cloning on
 * the xFrippery control and its XNA counterpart. The layout places the window at 100,50 with size
 * 200x100. The panel sits at 10,10 inside it, and "deep" at 5,5 inside the panel, so deep's screen
 * origin is 115,65. Hit tests walk from the front child inward and skip hidden controls. Resizing
 * moves or stretches children by their anchors before the window's own events fire.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;
using F = xFrippery;
using X = xFripperyXNA;

namespace xFrippery.Tests
{
    public class ControlTests
    {
        [Fact]
        public void GetControlFromPoint_FindsTheFrontDeepestVisibleControlInScreenCoordinates()
        {
            F.Control win = Layout.LoadF()[0];
            F.IControl ok = win.Children[0], panel = win.Children[1], deep = panel.Children[0];

            // 100 + 10 + 5 + 1 = 116 and 50 + 10 + 5 + 2 = 67. PointToClient reverses it.
            Assert.Equal(new Vector2(116, 67), deep.PointToScreen(new Vector2(1, 2)));
            Assert.Equal(new Vector2(1, 2), deep.PointToClient(new Vector2(116, 67)));
            Assert.Same(deep, win.GetControlFromPoint(115, 65));
            // deep spans 115 to 134 across, so 135 hits only the panel. Right and bottom edges are
            // outside a control.
            Assert.Same(panel, win.GetControlFromPoint(135, 65));
            Assert.Same(win, win.GetControlFromPoint(100, 149.5f));
            // A point outside the window finds nothing. Searching from deep never looks at its
            // parent.
            Assert.Null(win.GetControlFromPoint(99.5f, 60));
            Assert.Null(win.GetControlFromPoint(300, 60));
            Assert.Null(deep.GetControlFromPoint(135, 65));

            // "Ok" moved under "panel" is hidden by it until it comes to the front.
            ok.Bounds = new Rectangle(0, 0, 30, 30);
            // ok now covers 100..129 by 50..79, but the panel comes later in the list and so sits
            // in front of it.
            Assert.Same(deep, win.GetControlFromPoint(115, 65));
            ok.MoveToFront();
            Assert.Same(ok, win.GetControlFromPoint(115, 65));
            ok.Visible = false;
            Assert.Same(deep, win.GetControlFromPoint(115, 65));
            deep.Visible = false;
            Assert.Same(panel, win.GetControlFromPoint(115, 65));
        }

        [Fact]
        public void Resizing_AnchorsTheChildrenAndRaisesTheChangeEvents()
        {
            F.Control win = Layout.LoadF()[0];
            F.IControl ok = win.Children[0], panel = win.Children[1], deep = panel.Children[0];
            List<string> log = new List<string>();
            // Each handler gets the sender, the new value and the old value.
            win.WidthChanged += delegate(object s, int v, int old) { log.Add("width " + v + " " + old); };
            win.HeightChanged += delegate(object s, int v, int old) { log.Add("height " + v + " " + old); };
            win.BoundsChanged += delegate(object s, Rectangle v, Rectangle old) { log.Add(s == win ? "bounds " + v + " " + old : "sender"); };
            panel.HeightChanged += delegate(object s, int v, int old) { log.Add("panel height " + v); };

            // The height grows by 30, from 100 to 130. The panel stretches from 50 to 80, and
            // deep, held to the panel's bottom, moves from y 5 to 35.
            win.Bounds = new Rectangle(90, 40, 250, 130);
            Assert.Equal(new Rectangle(200, 90, 40, 20), ok.Bounds);
            Assert.Equal(new Rectangle(10, 10, 150, 80), panel.Bounds);
            Assert.Equal(new Rectangle(5, 35, 20, 20), deep.Bounds);
            // Children's events come first, then width, height, and the window's bounds last.
            Assert.Equal(new[] { "panel height 80", "width 250 200", "height 130 100",
                "bounds {X:90 Y:40 Width:250 Height:130} {X:100 Y:50 Width:200 Height:100}" }, log);

            log.Clear();
            // Moving raises only the bounds event, and setting equal bounds raises nothing.
            // Shrinking the height back to 100 returns the panel to 50 and deep to y 5.
            win.Left = 0;
            win.Bounds = win.Bounds;
            win.Height = 100;
            Assert.Equal(new[] { "bounds {X:0 Y:40 Width:250 Height:130} {X:90 Y:40 Width:250 Height:130}",
                "panel height 50", "height 100 130", "bounds {X:0 Y:40 Width:250 Height:100} {X:0 Y:40 Width:250 Height:130}" }, log);
            Assert.Equal(new Rectangle(5, 5, 20, 20), deep.Bounds);
        }

        [Fact]
        public void Clone_CopiesTheSubtreeUnderTheCopy()
        {
            F.Control win = Layout.LoadF()[0];
            // Clone copies the whole subtree and points each copied child at its copied parent.
            F.Control copy = (F.Control)win.Clone();
            F.IControl panel = copy.Children[1];

            Assert.NotSame(win.Children, copy.Children);
            Assert.NotSame(win.Children[1], panel);
            Assert.Same(copy, panel.Parent);
            Assert.Same(panel, panel.Children[0].Parent);
            Assert.Equal("deep", panel.Children[0].Name);
        }

        [Fact]
        public void XnaControl_TranslatesHitTestsAndAnchors()
        {
            X.Control win = Layout.LoadX()[0];
            X.IControl ok = win.Children[0], panel = win.Children[1], deep = panel.Children[0];
            List<string> log = new List<string>();
            win.WidthChanged += delegate(object s, int v, int old) { log.Add("width " + v + " " + old); };
            win.BoundsChanged += delegate(object s, Rectangle v, Rectangle old) { log.Add("bounds"); };

            // The XNA build takes the point as two numbers.
            Assert.Equal(new Vector2(116, 67), deep.PointToScreen(1, 2));
            Assert.Equal(new Vector2(1, 2), deep.PointToClient(116, 67));
            Assert.Same(deep, win.GetControlFromPoint(115, 65));
            Assert.Null(win.GetControlFromPoint(300, 60));
            // With the window hidden, the hit test stops at the window instead of reaching deep.
            win.Visible = false;
            Assert.Same(win, win.GetControlFromPoint(115, 65));

            // The window starts at 100,50, so only its size changes and no height handler is
            // attached: just width and bounds are logged.
            win.Bounds = new Rectangle(100, 50, 250, 130);
            Assert.Equal(new Rectangle(200, 90, 40, 20), ok.Bounds);
            Assert.Equal(new Rectangle(10, 10, 150, 80), panel.Bounds);
            Assert.Equal(new Rectangle(5, 35, 20, 20), deep.Bounds);
            Assert.Equal(new[] { "width 250 200", "bounds" }, log);
            // The copy's children are new objects whose parent is the copy.
            X.Control copy = (X.Control)win.Clone();
            Assert.Same(copy, copy.Children[1].Parent);
            Assert.NotSame(panel, copy.Children[1]);
        }
    }
}
