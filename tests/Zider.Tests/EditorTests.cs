/*
 * Drives the editor through full program runs using Host's Run, which takes a script,
 * slash-separated input lines and extra files, and returns the printed screens. Clicking a panel
 * button opens the texture selector. Picking the texture and then a region sets what that button
 * paints. Left and right mouse buttons then paint cells with their own regions. The last test
 * calls Helpers.ProcessScript directly to check which script lines survive.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Xunit;
using static Zider.Tests.Host;

namespace Zider.Tests
{
    /// <summary>
    /// The editor: its button panel, the texture selector, painting, and the rules they rest on.
    /// </summary>
    public class EditorTests
    {
        /// <summary>A 30 x 20 map of 32-pixel blocks, so map cells lie under the panel too.</summary>
        static readonly (string, string) W = ("w.map", Map(30, 20, 32));

        /// <summary>Clicks the button at X, picks the texture and then the block region at X,Y.</summary>
        static string Pick(int button, int x, int y)
        {
            // A move, a press and a bare move that releases the button: the press opens the
            // selector for that button. Then the texture is chosen at 10,10 and the region at x,y,
            // each as a press and a release.
            return $"mouse {button} 30 / mouse {button} 30 left / mouse {button} 30 / wait 3 / mouse 10 10 left / mouse 10 10 / mouse {x} {y} left / mouse {x} {y} / wait 2 / ";
        }

        [Fact]
        public void EditorButtonsPickRegionsThatPaintAndErase()
        {
            // The button at x 700 serves the left mouse button and the one at 764 the right.
            // Region 40,40 picks source 32,32, and 70,10 picks 64,0. The left drag from 130,70 to
            // 170,70 paints cells 128,64 and 160,64, and a right click paints 192,96.
            // Right-clicking the left button resets it to a blank 32x32 image, which then erases
            // cell 128,64 and leaves 160,64.
            string[] s = Run("loadmap w.map / editor", "wait 25 / mouse 700 30 / mouse 700 30 left / mouse 700 30 / wait 3 / screen / mouse 10 10 left / mouse 10 10 / mouse 40 40 left / mouse 40 40 / wait 2 / "
                + Pick(764, 70, 10) + "mouse 130 70 left / mouse 170 70 left / mouse 170 70 / mouse 200 100 right / mouse 200 100 / wait 1 / screen / "
                + "mouse 700 30 right / mouse 700 30 / mouse 130 70 left / mouse 130 70 / wait 1 / screen", W).Screens;
            // While the selector is open, the whole tile image is shown at the top left together
            // with its name.
            Assert.Contains("sprite tiles.png dest 0,0,128,64 source full ", s[0]);
            Assert.Contains("text \"tiles\"", s[0]);
            Assert.Contains("sprite tiles.png dest 676,12,48,48 source 32,32,32,32 ", s[1]);
            Assert.Contains("sprite tiles.png dest 740,12,48,48 source 64,0,32,32 ", s[1]);
            Assert.Contains("sprite tiles.png dest 128,64,32,32 source 32,32,32,32 ", s[1]);
            Assert.Contains("sprite tiles.png dest 160,64,32,32 source 32,32,32,32 ", s[1]);
            Assert.Contains("sprite tiles.png dest 192,96,32,32 source 64,0,32,32 ", s[1]);
            Assert.Contains("sprite 32x32 dest 676,12,48,48 source 0,0,32,32 ", s[2]);
            Assert.DoesNotContain("dest 128,64,32,32", s[2]);
            Assert.Contains("dest 160,64,32,32", s[2]);
        }

        [Fact]
        public void PanelClickIsNotPaintedThroughAndTheCellUnderThePointerIsPainted()
        {
            // The left button gets region 32,32. Two presses on the panel at 700,64 must not paint
            // the map cell 672,64 that lies underneath it. 127,63 falls in cell 96,32 and 128,64
            // in cell 128,64, since cells start at multiples of 32.
            string s = Run("loadmap w.map / editor", "wait 25 / " + Pick(700, 40, 40)
                + "mouse 700 64 left / mouse 700 64 left / mouse 700 64 / mouse 127 63 left / mouse 128 64 left / mouse 128 64 / wait 1 / screen", W).Screens.Single();
            Assert.DoesNotContain("dest 672,64,32,32", s);
            Assert.Contains("sprite tiles.png dest 96,32,32,32 source 32,32,32,32 ", s);
            Assert.Contains("sprite tiles.png dest 128,64,32,32 source 32,32,32,32 ", s);
            // Splitting gives one more piece than there are matches, so this counts exactly three
            // tile sprites.
            Assert.Equal(3, s.Split("sprite tiles.png").Length - 1); // the left button and two blocks
        }

        [Fact]
        public void ScriptDropsCommentAndBlankLines()
        {
            XmlDocument doc = new XmlDocument();
            // Whole-line comments, blank lines and whitespace-only lines are dropped and leading
            // spaces are trimmed. A comment after a command stays part of that line.
            doc.LoadXml("<game><script>// comment\n\n   \n  echo a\necho b // c\n//x\nquit</script></game>");
            StringCollection script = new StringCollection();
            Helpers.ProcessScript(script, "g.zg", doc.DocumentElement, true);
            Assert.Equal(new[] { "echo a", "echo b // c", "quit" }, script.Cast<string>());
        }
    }
}
