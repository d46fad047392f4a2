/*
 * Runs the built editor as a separate process against a throwaway copy of the example map and
 * checks the text it prints for each `screen` input line. Run makes a fresh temporary folder and
 * walks up from the test binaries to find the examples folder. It copies the map and its tile
 * image into the temporary folder, optionally writes extra map text, then starts the editor with
 * that map's path. It feeds the input lines through standard input and returns stdout, stderr and
 * the exit code. The tests split stdout at "end screen" and look for the sprite, primitive and
 * clear lines each frame drew.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace BasicEditor.Tests
{
    /// <summary>
    /// Runs the built editor on a copy of examples/example.map (blocks at cells 8,10 9,10 and 0..2,14
    /// of 32 pixels) with input lines on standard input, and reads what `screen` prints.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Runs the editor on map (a file of the copied examples, or one holding mapText) and
        /// returns its output, error output and exit code.
        /// </summary>
        private static (string Out, string Err, int Code) Run(string input, string map = "example.map", string mapText = null)
        {
            // A GUID names the folder, so every call gets its own copy and tests running at the
            // same time never touch each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "be-" + Guid.NewGuid().ToString("N")), repo = AppContext.BaseDirectory;
            Directory.CreateDirectory(dir);
            // Walks up one folder at a time until one holds examples/example.map. If no ancestor
            // has it, GetDirectoryName returns null at the root and Path.Combine then throws.
            while (!File.Exists(Path.Combine(repo, "examples", "example.map")))
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            // tiles.png is copied beside the map because the screens draw blocks from a
            // "tiles.png" sprite.
            foreach (string f in new[] { "example.map", "tiles.png" })
                File.Copy(Path.Combine(repo, "examples", f), Path.Combine(dir, f));
            // This runs after the copies, so mapText under the name "example.map" replaces the
            // copied map. Under any other name it adds a file beside the copies.
            if (mapText != null)
                File.WriteAllText(Path.Combine(dir, map), mapText);
            ProcessStartInfo psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "BasicEditor.dll"));
            psi.ArgumentList.Add(Path.Combine(dir, map));
            try
            {
                using (Process p = Process.Start(psi))
                {
                    // Both reads start before any input is written, so a full output pipe cannot
                    // stall the editor while the test is still writing.
                    Task<string> stdout = p.StandardOutput.ReadToEndAsync(), stderr = p.StandardError.ReadToEndAsync();
                    p.StandardInput.Write(input);
                    // Closing standard input marks the end of the input lines for the editor.
                    p.StandardInput.Close();
                    // The editor gets 30 seconds to exit. A hung process is killed before the test
                    // fails, and the finally block still removes the folder.
                    if (!p.WaitForExit(30000)) { p.Kill(); Assert.Fail("The editor did not end."); }
                    return (stdout.Result, stderr.Result, p.ExitCode);
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Start_DrawsLoadingTextThenMapGridBorderPanelAndPointer()
        {
            // The first screen comes 3 waits in, while the map is still loading. The second comes
            // after 20 more waits and a mouse move to 40,40.
            var r = Run("wait 3\nscreen\nwait 20\nmouse 40 40\nwait 2\nscreen\n");
            // Each piece before an "end screen" marker is one frame's output.
            string[] screens = r.Out.Split("end screen");
            // "Loading file 'example.map": its 'L' (glyph 44 of the 16-wide grid) starts a line of
            // the font texture's glyphs, and the newest message sits on the bottom line (600 - 16).
            Assert.Matches(@"sprite 128x96 dest 0,\d+,8,16 source 96,32,8,16 color 255,255,255,255", screens[0]);
            Assert.Contains("sprite 128x96 dest 0,584,8,16", screens[0]);
            // While the loading text shows, no block from the tile image has been drawn yet.
            Assert.DoesNotContain("tiles.png", screens[0]);
            // By the second frame the loading text, drawn from the 128x96 font texture, is gone.
            Assert.DoesNotContain("sprite 128x96", screens[1]);
            // Block cells become pixels at 32 per cell: 8,10 lands at 256,320 and 2,14 at 64,448.
            // The bounds strip is scaled by 640 and 480 through its world matrix.
            foreach (string s in new[] { "sprite 128x64 dest 668,4,128,64 source 0,0,128,64", "sprite 4x4 dest 676,12,48,48", "sprite 4x4 dest 740,12,48,48",
                "primitives LineStrip 4 world 640 0 0 0 0 480 0 0 0 0 1 0 0 0 -1 1 diffuse 1,0,0 alpha 1", "primitives LineList 45 ",
                "sprite tiles.png dest 256,320,32,32 source 0,32,32,32", "sprite tiles.png dest 64,448,32,32 source 64,0,32,32", "sprite 16x16 dest 40,40,16,16 source full" })
                Assert.Contains(s, screens[1]);
            // The 16-pixel pointer is the last thing drawn, at the mouse position.
            Assert.EndsWith("sprite 16x16 dest 40,40,16,16 source full color 255,255,255,255\n", screens[1]);
        }

        [Fact]
        public void Mouse_LeftOrRightButtonEmptiesTheCellUnderThePointer()
        {
            // 260,330 lies in cell 8,10 and 300,330 lies in cell 9,10, since 260/32 = 8 and 300/32
            // = 9. So the left click empties one block and the right click the other.
            var r = Run("wait 10\nmouse 260 330 left\nwait 2\nmouse 300 330 right\nwait 2\nscreen\n");
            Assert.DoesNotContain("dest 256,320,", r.Out);
            Assert.DoesNotContain("dest 288,320,", r.Out);
            // Blocks away from the pointer are untouched.
            Assert.Contains("sprite tiles.png dest 0,448,32,32", r.Out);
            Assert.Contains("sprite 16x16 dest 300,330,16,16", r.Out);
        }

        [Fact]
        public void PadBack_EndsTheProgram()
        {
            // "pad back" ends the program before the `screen` line is reached, so nothing is
            // printed and the exit code is 0.
            var r = Run("wait 10\npad back\nwait 5\nscreen\n");
            Assert.Equal(0, r.Code);
            Assert.Equal("", r.Out);
        }

        [Fact]
        public void MapWhoseRootIsNotMap_EndsWithTheLoadersError()
        {
            // The map file's root is <level>, so the loader throws before any frame is printed and
            // the exception text goes to stderr.
            var r = Run("wait 5\nscreen\n", "level.map", "<level><title>x</title></level>");
            Assert.NotEqual(0, r.Code);
            Assert.Contains("InvalidDataException: File does not appear to be a valid map file.", r.Err);
            Assert.Equal("", r.Out);
        }
    }
}
