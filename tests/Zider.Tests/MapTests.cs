/*
 * Covers loading and saving maps through program runs, plus the loader's rules. Maps are built as
 * text with Host's Map and Block helpers and loaded by the script or the console. The tests check
 * what is drawn, the console messages, the saved XML and, on loader errors, the exit code and
 * stderr. A culture case and an out-of-range colour check how values are parsed.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static Zider.Tests.Host;

namespace Zider.Tests
{
    /// <summary>
    /// loadmap, savemap and the map file rules of MapLoader and MapSaver.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// Two blocks: cell 1,2 with source 0,0, and cell 3,0 with source 64,32.
        /// </summary>
        static readonly (string, string) A = ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0), Block(3, 0, 64, 32)));

        [Fact]
        public void LoadmapReplacesTheMapOrReportsAMissingFile()
        {
            // b.map replaces a.map: its 5 x 16 by 2 x 16 bounds give 80 by 32, and its block at
            // cell 3,1 lands at 48,16. The missing c.map and the bare loadmap each print an error
            // instead.
            string s = Run("loadmap a.map", "wait 25 / keys OemTilde / wait 15 / " + Cmd("loadmap b.map") + "wait 10 / " + Cmd("loadmap c.map") + Cmd("loadmap") + "screen",
                A, ("b.map", Map(5, 2, 16, Block(3, 1, 32, 0)))).Screens.Single();
            Assert.Contains("primitives LineStrip 4 world 80 0 0 0 0 32 ", s);
            Assert.Contains("sprite tiles.png dest 48,16,16,16 source 32,0,32,32 ", s);
            Assert.DoesNotContain("dest 32,64,32,32", s);
            Assert.Contains("text \"The file does not exist.\"", s);
            Assert.Contains("text \"The path contains invalid characters.\"", s); // loadmap with no file name
        }

        [Fact]
        public void SavemapWritesTheMapThatLoadmapReadsBack()
        {
            // "s" saves. "x/s" names a folder that does not exist, and a bare savemap has no name.
            // Loading "s" back must draw the same blocks.
            Host h = Run("loadmap a.map", "wait 25 / keys OemTilde / wait 15 / " + Cmd("savemap s") + Cmd("savemap x/s") + Cmd("savemap") + Cmd("loadmap s") + "wait 10 / screen", A);
            XElement m = XDocument.Parse(h.File("s")).Root;
            Assert.Equal(new[] { "M4", "4", "3", "32", "32" }, new[] { "title", "mapwidth", "mapheight", "blockwidth", "blockheight" }.Select(n => (string)m.Element(n)));
            Assert.Equal("tiles tiles.png", string.Join(" ", m.Element("textures").Elements("texture").Elements().Select(e => e.Value)));
            // The blocks come out in the reverse of their order in a.map.
            Assert.Equal(new[] { "Platform 3 0 64 32 32 32 tiles", "Platform 1 2 0 0 32 32 tiles" },
                m.Element("blocks").Elements("block").Select(b => string.Join(" ", b.Elements().Select(e => e.Value))));
            string s = h.Screens.Single();
            Assert.Contains("text \"...Save was successful.\"", s);
            Assert.Contains("text \"The directory does not exist.\"", s);
            Assert.Contains("text \"The path contains invalid characters.\"", s); // savemap with no file name
            Assert.Contains("text \"Loading file s\"", s);
            Assert.Contains("sprite tiles.png dest 32,64,32,32 source 0,0,32,32 ", s);
            Assert.Contains("sprite tiles.png dest 96,0,32,32 source 64,32,32,32 ", s);
            Assert.Equal(0, h.Code);
        }

        [Theory]
        [InlineData("<texture>tiles</texture></block>", "<texture>nope</texture></block>", "KeyNotFoundException: Texture with the name 'nope' is not loaded in the texture list.")]
        [InlineData("<mapheight>3</mapheight>", "", "InvalidDataException: Could not find the 'mapheight' element.")]
        [InlineData("<x>1</x>", "<x>one</x>", "InvalidDataException: Not a valid integer value in the 'x' element.")]
        [InlineData("map>", "mop>", "InvalidDataException: File does not appear to be a valid map file.")]
        public void MapLoaderErrorEndsTheProgram(string from, string to, string error)
        {
            // Each case edits the map text once: an unloaded texture name, a removed mapheight, a
            // non-numeric value, or a renamed root tag. Both tags of the root change because
            // "map>" ends each of them.
            Host h = Run("loadmap a.map", "wait 25 / screen", ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0)).Replace(from, to)));
            Assert.NotEqual(0, h.Code);
            Assert.Contains(error, h.Err);
            // The loader throws during start-up, so no screen is printed.
            Assert.Empty(h.Screens);
        }

        [Fact]
        public void BlockSizesReadTheSameInACommaCulture()
        {
            // In de_DE the comma is the decimal separator, yet "16.0" still reads as 16.
            string s = Run("loadmap a.map", "wait 25 / keys OemTilde / wait 15 / screen", "de_DE.UTF-8",
                ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0)).Replace("<blockwidth>32", "<blockwidth>16.0"))).Screens.Single();
            Assert.Contains("text \"Block size: 16, 32\"", s);
            // With blocks 16 wide and 32 high, cell 1,2 lands at 16,64.
            Assert.Contains("sprite tiles.png dest 16,64,16,32 ", s);
        }

        [Fact]
        public void BadBackgroundColourIsKeptOut()
        {
            // r="300" does not fit a byte component, so the background falls back to 100,149,237
            // while the map still loads.
            string s = Run("loadmap a.map", "wait 25 / keys OemTilde / wait 15 / screen", ("a.map", Map(4, 3, 32, Block(1, 2, 0, 0)).Replace("r=\"10\"", "r=\"300\""))).Screens.Single();
            Assert.Contains("clear 100,149,237,255", s);
            Assert.Contains("text \"Background color: {R:100 G:149 B:237 A:255}\"", s);
            Assert.Contains("sprite tiles.png dest 32,64,32,32 ", s);
        }
    }
}
