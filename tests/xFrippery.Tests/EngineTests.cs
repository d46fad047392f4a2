/*
 * Drives the two GUI engines with made-up mouse presses and releases over one shared layout, and
 * records every event raised into a log that each test compares as a whole. The plain engine
 * raises Click only when the press and the release land on the same named, visible control. A
 * later press on nothing drops an earlier pending press. The XNA engine raises MouseUp on
 * whichever control is under the release. It follows that with a Click carrying the button and
 * position only when that control still holds the press.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;
using F = xFrippery;
using X = xFripperyXNA;

namespace xFrippery.Tests
{
    public class EngineTests
    {
        // Screen points: inside "Ok", on "panel" beside "deep", on the unnamed strip over "bar", and on no control.
        private static readonly Vector2 OnOk = new Vector2(255, 115), OnPanel = new Vector2(150, 90), OnStrip = new Vector2(10, 10),
            Nowhere = new Vector2(500, 400);

        [Fact]
        public void Engine_ClicksOnlyWhenPressAndReleaseHitTheSameNamedVisibleControl()
        {
            F.xFrippery gui = new F.xFrippery();
            foreach (F.Control c in Layout.LoadF()) gui.Controls.Add(c);
            List<string> log = new List<string>();
            // Each foreach iteration gets its own copy of name, so every handler's log line
            // carries the name of its own control.
            foreach (string name in new[] { "Ok", "panel", "bar" })
            {
                F.IControl c = gui.Controls.FindControl(name, true, false);
                c.Click += delegate(object sender) { log.Add(name + " click by " + sender); };
                c.MouseDown += delegate(object sender, F.MouseButtons b, Vector2 pos) { log.Add(name + " down " + b + " " + pos); };
                c.MouseUp += delegate(object sender, F.MouseButtons b, Vector2 pos) { log.Add(name + " up"); };
            }

            gui.DoMouseDown("mouse", F.MouseButtons.Left, OnOk);
            gui.DoMouseUp("mouse", F.MouseButtons.Left, OnOk);
            // When a press on Ok is released over panel, only the press is logged: no click
            // follows, and the release raises no entry at all.
            gui.DoMouseDown("mouse", F.MouseButtons.Left, OnOk);
            gui.DoMouseUp("mouse", F.MouseButtons.Left, OnPanel);
            // A right-button release over Ok adds nothing, since no right press came before it.
            gui.DoMouseUp("mouse", F.MouseButtons.Right, OnOk);
            // A press on no control forgets the press on "Ok" before it.
            gui.DoMouseDown("mouse", F.MouseButtons.Left, Nowhere);
            gui.DoMouseUp("mouse", F.MouseButtons.Left, OnOk);
            Assert.Equal(new[] { "Ok down Left {X:255 Y:115}", "Ok click by mouse", "Ok down Left {X:255 Y:115}" }, log);

            // The unnamed strip and then a hidden named one are passed over for "bar" below.
            log.Clear();
            gui.DoMouseDown("a", F.MouseButtons.Left, OnStrip);
            gui.DoMouseUp("a", F.MouseButtons.Left, OnStrip);
            // Controls[1] is the unnamed strip that covers bar at the origin. Naming it and hiding
            // it together shows that a hidden named control is also passed over.
            gui.Controls[1].Name = "strip";
            gui.Controls[1].Visible = false;
            gui.DoMouseDown("b", F.MouseButtons.Left, OnStrip);
            gui.DoMouseUp("b", F.MouseButtons.Left, OnStrip);
            // A hidden window hides its children too.
            gui.Controls[0].Visible = false;
            gui.DoMouseDown("c", F.MouseButtons.Left, OnOk);
            gui.DoMouseUp("c", F.MouseButtons.Left, OnOk);
            // The events sent by c leave no entry, and each click reports the sender string that
            // was given to DoMouseDown and DoMouseUp.
            Assert.Equal(new[] { "bar down Left {X:10 Y:10}", "bar click by a", "bar down Left {X:10 Y:10}", "bar click by b" }, log);
        }

        [Fact]
        public void XnaEngine_RaisesMouseUpThenClickWithButtonAndPosition()
        {
            X.xFrippery gui = new X.xFrippery();
            foreach (X.Control c in Layout.LoadX()) gui.Controls.Add(c);
            List<string> log = new List<string>();
            foreach (string name in new[] { "Ok", "panel", "bar" })
            {
                X.IControl c = gui.Controls.FindControl(name, true, false);
                c.Click += delegate(object sender, X.MouseButtons b, Vector2 pos) { log.Add(name + " click " + sender + " " + b + " " + pos); };
                c.MouseDown += delegate(object sender, X.MouseButtons b, Vector2 pos) { log.Add(name + " down " + b); };
                c.MouseMove += delegate(object sender, X.MouseButtons b, Vector2 pos) { log.Add(name + " move " + pos); };
                c.MouseUp += delegate(object sender, X.MouseButtons b, Vector2 pos) { log.Add(name + " up " + b); };
            }

            gui.DoMouseDown("mouse", X.MouseButtons.Right, OnOk);
            // A move is raised on the control under the pointer, not on the control that took the
            // press.
            gui.DoMouseMove("mouse", X.MouseButtons.Right, OnPanel);
            gui.DoMouseUp("mouse", X.MouseButtons.Right, OnPanel);
            // The release over panel left the press on Ok pending. This second release over Ok
            // therefore gives MouseUp and then Click, with the release position.
            gui.DoMouseUp("mouse", X.MouseButtons.Right, OnOk);
            // Over the strip the release reaches bar as MouseUp alone, with no click.
            gui.DoMouseUp("mouse", X.MouseButtons.Right, OnStrip);
            gui.DoMouseDown("mouse", X.MouseButtons.Right, Nowhere);
            gui.DoMouseUp("mouse", X.MouseButtons.Right, OnOk);
            Assert.Equal(new[] { "Ok down Right", "panel move {X:150 Y:90}", "panel up Right", "Ok up Right",
                "Ok click mouse Right {X:255 Y:115}", "bar up Right", "Ok up Right" }, log);
        }
    }
}
