/*
 * Checks control collections in both the xFrippery and xFripperyXNA builds against the same layout
 * from Layout.LoadF and LoadX. The layout's first top-level control holds "Ok" and a panel, the
 * panel holds "deep", and the third top-level control is "bar". FindControl takes a name, whether
 * to search children, and whether to ignore case. The typed form also skips controls of other
 * types. MoveToFront and MoveToBack reorder a parent's child list, where the front is the last
 * entry.
 */
using Xunit;
using F = xFrippery;
using X = xFripperyXNA;

namespace xFrippery.Tests
{
    public class ControlCollectionTests
    {
        [Fact]
        public void FindControl_SearchesChildrenOnlyWhenAskedAndHonoursCase()
        {
            F.ControlCollection all = new F.ControlCollection();
            all.AddRange(Layout.LoadF());
            // deep sits two levels down, inside the panel.
            F.IControl deep = all[0].Children[1].Children[0];

            // An exact-case match is found at the top level. With case ignored off, "ok" misses,
            // and with it on, "ok" finds "Ok".
            Assert.Same(all[0].Children[0], all.FindControl("Ok", false, false));
            Assert.Null(all.FindControl("ok", false, false));
            Assert.Same(all[0].Children[0], all.FindControl("ok", false, true));
            // Without the child search only top-level names are checked.
            Assert.Null(all.FindControl("deep", false, false));
            Assert.Same(deep, all.FindControl("DEEP", true, true));
            Assert.Same(deep, all.FindControl<F.Control>("deep", true, false));
            Assert.Same(all[2], all.FindControl("bar", true, false));
            Assert.Null(all.FindControl("nothing", true, true));
            // Only the first and third top-level controls carry names.
            Assert.Equal(new[] { all[0], all[2] }, all.FindControlsWithNames());

            X.ControlCollection xna = new X.ControlCollection();
            xna.AddRange(Layout.LoadX());
            Assert.Same(xna[0].Children[1].Children[0], xna.FindControl<X.Control>("deep", true, false));
            // A search that stays at the top level misses "deep" in the XNA build too.
            Assert.Null(xna.FindControl("deep", false, true));
        }

        /// <summary>
        /// Subclasses exist only so the typed search has controls of another type to skip.
        /// </summary>
        private class Button : F.Control { }

        private class XButton : X.Control { }

        [Fact]
        public void FindControlOfAType_SkipsControlsOfOtherTypes()
        {
            // After the layout's plain controls, a button holding a plain control and then a button.
            F.ControlCollection all = new F.ControlCollection();
            all.AddRange(Layout.LoadF());
            Button outer = new Button { Name = "outer" }, inner = new Button { Name = "inner" };
            outer.Children.Add(new F.Control { Name = "plain" });
            outer.Children.Add(inner);
            all.Add(outer);
            Assert.Same(inner, all.FindControl<Button>("inner", true, false));
            // "plain" matches by name but is a plain control, so the Button search returns null.
            Assert.Null(all.FindControl<Button>("plain", true, false));

            X.ControlCollection xna = new X.ControlCollection();
            xna.AddRange(Layout.LoadX());
            XButton xouter = new XButton { Name = "outer" }, xinner = new XButton { Name = "inner" };
            xouter.Children.Add(new X.Control { Name = "plain" });
            xouter.Children.Add(xinner);
            xna.Add(xouter);
            Assert.Same(xinner, xna.FindControl<XButton>("inner", true, false));
            Assert.Null(xna.FindControl<XButton>("plain", true, false));
        }

        [Fact]
        public void MoveToFrontAndBack_ReorderTheParentsChildren()
        {
            F.Control win = Layout.LoadF()[0];
            F.IControl ok = win.Children[0], panel = win.Children[1];

            // Moving to the front puts the control last in its parent's list, and moving to the
            // back puts it first.
            ok.MoveToFront();
            Assert.Equal(new[] { panel, ok }, win.Children);
            ok.MoveToBack();
            Assert.Equal(new[] { ok, panel }, win.Children);
            // win is not one of its own children, and here nothing is above it, so neither call
            // changes the order.
            win.Children.MoveToFront(win);
            win.MoveToBack();
            Assert.Equal(new[] { ok, panel }, win.Children);

            X.Control xwin = Layout.LoadX()[0];
            X.IControl xok = xwin.Children[0];
            xok.MoveToFront();
            Assert.Same(xok, xwin.Children[1]);
            xok.MoveToBack();
            Assert.Same(xok, xwin.Children[0]);
        }
    }
}
