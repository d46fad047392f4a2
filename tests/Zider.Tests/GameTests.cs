/*
 * Checks start-up, the console, its commands and the frame through full program runs. Each Run
 * gets a game script of slash-separated lines (null means no game file), input lines and extra
 * files, and returns the printed screens, exit code and file access. Open lets start-up finish,
 * presses the tilde key to open the console and waits for it. Cmd, from Host, types one console
 * command. The assertions look for console text lines and draw records in the screens.
 */
using System.Linq;
using Xunit;
using static Zider.Tests.Host;

namespace Zider.Tests
{
    /// <summary>
    /// Starting the game, the console, its commands and the frame, each through a run of the program.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// 25 waits for start-up, then the console key and 15 waits before typing.
        /// </summary>
        const string Open = "wait 25 / keys OemTilde / wait 15 / ";

        [Fact]
        public void StartSetsTitleShowsProgressAndRunsScript()
        {
            // The first two script lines are a comment and a blank line. The 4x3 map of 32-pixel
            // blocks has one block at cell 1,2, which is drawn at 32,64.
            Host h = Run("// a comment line /  / echo script ran / loadmap a.map", Open + "screen", ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0))));
            string s = h.Screens.Single();
            Assert.Contains("title \"Zider Test\"", s);
            string[] lines = { "Initializing components...", "Loading file g.zg", "Game title: Zider Test", "Game description: A test game.",
                "Processing the game script...", "...Script processed.", "Executing the game script.", "script ran", "Loading file a.map",
                "Map title: M4", "Map size: 4, 3", "1 textures loaded." };
            // The draw position of each expected console line, or -1 for a missing one.
            int[] at = lines.Select(l => s.IndexOf("text \"" + l + "\"")).ToArray();
            Assert.DoesNotContain(-1, at);
            Assert.Equal(at.OrderByDescending(i => i), at); // the console draws the newest line first
            Assert.Contains("sprite tiles.png dest 32,64,32,32 source 0,0,32,32", s);
        }

        [Fact]
        public void StartsWithoutAGameFile()
        {
            // With no game file the program still starts, and a map can be loaded from the
            // console.
            Host h = Run(null, Open + Cmd("loadmap a.map") + "wait 10 / screen", ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0))));
            Assert.Equal(0, h.Code);
            string s = h.Screens.Single();
            Assert.Contains("text \"Initializing components...\"", s);
            Assert.DoesNotContain("Loading file g.zg", s);
            Assert.Contains("sprite tiles.png dest 32,64,32,32 ", s);
        }

        [Fact]
        public void ConsoleOpensRunsTypedCommandAndCloses()
        {
            // Screens: console closed, console open after typing "echo hi", then closed again. The
            // open console is backed by a 640x480 black sprite at alpha 192.
            string[] s = Run("", "wait 25 / screen / keys OemTilde / wait 15 / " + Cmd("echo hi") + "wait 1 / screen / keys OemTilde / wait 15 / screen").Screens;
            Assert.DoesNotContain("sprite 4x4", s[0]);
            Assert.Contains("sprite 4x4 dest 80,60,640,480 source full color 0,0,0,192", s[1]);
            Assert.Contains("text \"echo hi\"", s[1]);
            // Two pieces means "hi" appears once: the echo's output. The typed line shows as "echo
            // hi".
            Assert.Equal(2, s[1].Split("text \"hi\"").Length); // printed once, by echo
            Assert.DoesNotContain("sprite 4x4", s[2]);
        }

        [Fact]
        public void GenericCommandsPrintTheirOutput()
        {
            // The script runs each generic command once, so its output is already on the first
            // screen.
            Host h = Run("echo hi there / help echo / createalias hw echo hello / hw / alias / savealias al.txt / deletealias hw / loadalias al.txt / cat / consolespeed",
                Open + "screen / " + Cmd("commands") + "wait 1 / screen / " + Cmd("consolesize 50") + "wait 1 / screen / " + Cmd("clear") + "screen");
            string[] s = h.Screens;
            foreach (string l in new[] { "hi there", "Writes text out to the console.", "Alias created. Alias 'hw' executes >echo hello", "hello",
                "hw                       echo hello", "1 alias.", "Alias removed.", "There were 1 aliases loaded", "Category Name", "Engine",
                "Generic", "Number of Categories: 2", "Speed: 0.5" })
                Assert.Contains("text \"" + l + "\"", s[0]);
            // savealias wrote the one alias as its name followed by its command.
            Assert.Equal("hw echo hello", h.File("al.txt").Trim());
            Assert.Contains("text \"Number of Commands: 20\"", s[1]);
            Assert.Contains("text \"loadmap\"", s[1]);
            // After consolesize 50, the backdrop is 240 of its 480 pixels high.
            Assert.Contains("sprite 4x4 dest 80,60,640,240 ", s[2]);
            // After clear, only one text line is left on the screen.
            Assert.Single(s[3].Split('\n'), l => l.StartsWith("text"));
        }

        [Fact]
        public void FrameClearsToMapColourAndDrawsPointerLast()
        {
            // The map's colour 10,20,30 clears the frame. The bounds strip is scaled to 4 x 32 =
            // 128 by 3 x 32 = 96.
            string s = Run("loadmap a.map / showgrid true / editor", "wait 25 / mouse 300 200 / wait 1 / screen", ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0)))).Screens.Single();
            string[] l = s.Split('\n');
            Assert.Equal("clear 10,20,30,255", l[3]);
            Assert.Contains("sprite 128x64 dest 668,4,128,64 ", s);
            Assert.Contains("primitives LineStrip 4 world 128 0 0 0 0 96 ", s);
            Assert.Contains("primitives LineList ", s);
            Assert.Contains("sprite tiles.png dest 32,64,32,32 ", s);
            // In the editor the pointer is a 32-pixel sprite, and it is among the last lines of
            // the frame.
            Assert.StartsWith("sprite 32x32 dest 294,200,32,32 ", l[^3]);
        }

        [Fact]
        public void DisplayCommandsToggleBoundsGridAndStyle()
        {
            // The start map: 20 x 10 blocks of 16, so the grid has 21 x 11 points (and a spare) or 32 lines.
            string[] s = Run("showbounds false / showgrid true / gridstyle points",
                "wait 25 / screen / keys OemTilde / wait 15 / " + Cmd("gridstyle") + Cmd("showbounds") + "screen / " + Cmd("showgrid") + "screen").Screens;
            Assert.DoesNotContain("LineStrip", s[0]);
            Assert.Contains("primitives PointList 232 ", s[0]);
            // 20 blocks of 16 give 320 and 10 give 160.
            Assert.Contains("primitives LineStrip 4 world 320 0 0 0 0 160 ", s[1]);
            Assert.Contains("primitives LineList 32 ", s[1]);
            Assert.DoesNotContain("LineList", s[2]);
        }

        [Fact]
        public void FullscreenTogglesAndQuitEndsTheProgram()
        {
            // After quit the third screen is never printed, and the exit code is 0.
            Host h = Run("", Open + "screen / " + Cmd("fullscreen") + "screen / " + Cmd("quit") + "wait 2 / screen");
            Assert.Equal(0, h.Code);
            Assert.Equal(2, h.Screens.Length);
            Assert.Contains("fullscreen False", h.Screens[0]);
            Assert.Contains("fullscreen True", h.Screens[1]);
        }
    }
}
