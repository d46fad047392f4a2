/*
 * Builds one control tree per library version from the same layout file next to the executable and
 * adds each root to that engine's Controls before looking up "ok". The press point is (5,5) inside
 * ok, mapped to screen space. Press and release go to the same point, since a click needs both
 * ends on one control.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using F = xFrippery;
using X = xFripperyXNA;

namespace example
{
    /// <summary>
    /// Loads layout.xml with each version of the library, presses and releases the left button
    /// over the "ok" control, and prints the click it receives.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "layout.xml");

            F.xFrippery gui = new F.xFrippery();
            // Load gives null for a missing or malformed file, and foreach over null throws, so
            // layout.xml must be present and valid.
            foreach (F.Control c in F.GUIReader.Load<F.Control>(file))
            {
                gui.Controls.Add(c);
            }
            F.IControl ok = gui.Controls.FindControl("ok", true, false);
            ok.Click += delegate(object sender)
            {
                Console.WriteLine("xFrippery: '{0}' clicked by {1}, data {2}", ok.Name, sender, ok.Data);
            };
            Vector2 pos = ok.PointToScreen(new Vector2(5, 5));
            gui.DoMouseDown("mouse", F.MouseButtons.Left, pos);
            gui.DoMouseUp("mouse", F.MouseButtons.Left, pos);

            X.xFrippery xnaGui = new X.xFrippery();
            foreach (X.Control c in X.GUIReader.Load<X.Control>(file))
            {
                xnaGui.Controls.Add(c);
            }
            X.IControl xnaOk = xnaGui.Controls.FindControl("ok", true, false);
            // This Click also passes the button and the release position.
            xnaOk.Click += delegate(object sender, X.MouseButtons b, Vector2 p)
            {
                Console.WriteLine("xFripperyXNA: '{0}' clicked by {1} with {2} at {3}", xnaOk.Name, sender, b, p);
            };
            // This version's PointToScreen takes the two coordinates separately.
            pos = xnaOk.PointToScreen(5, 5);
            xnaGui.DoMouseDown("mouse", X.MouseButtons.Left, pos);
            xnaGui.DoMouseUp("mouse", X.MouseButtons.Left, pos);
        }
    }
}
