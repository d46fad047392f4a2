/*
 * Checks that both library versions read the same layout into the same control tree. Each tree is
 * flattened into text and compared with one expected string. Malformed or missing input must make
 * GUIReader.Load return null rather than throw. Dump writes a control's name, bounds, anchor,
 * trimmed data and parent name, then recurses depth first into its children, so each child is
 * listed right after its parent.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using F = xFrippery;
using X = xFripperyXNA;

namespace xFrippery.Tests
{
    public class GUIReaderTests
    {
        // Data is read as a string for every control, so it must start empty, not null.
        private static string Dump(F.IControl c)
        {
            return c.Name + " " + c.Bounds + " " + c.Anchor + " [" + c.Data.Trim() + "] ^" + (c.Parent == null ? "-" : c.Parent.Name)
                + "\n" + string.Concat(c.Children.Select(Dump));
        }

        private static string Dump(X.IControl c)
        {
            return c.Name + " " + c.Bounds + " " + c.Anchor + " [" + c.Data.Trim() + "] ^" + (c.Parent == null ? "-" : c.Parent.Name)
                + "\n" + string.Concat(c.Children.Select(Dump));
        }

        [Fact]
        public void Load_BuildsTheTreeInBothVersions()
        {
            // Bounds are relative to the parent. That is how screen point (255,115) in EngineTests
            // falls in Ok: win at (100,50) plus Ok at (150,60) places Ok at 250..290 by 110..130.
            // Parent "-" marks the unnamed strip and bar as roots.
            const string expected =
                "win {X:100 Y:50 Width:200 Height:100} Top, Left [] ^-\n" +
                "Ok {X:150 Y:60 Width:40 Height:20} Bottom, Right [<caption>OK</caption>] ^win\n" +
                "panel {X:10 Y:10 Width:100 Height:50} Bottom, Left, All [] ^win\n" +
                "deep {X:5 Y:5 Width:20 Height:20} Bottom, Left [] ^panel\n" +
                " {X:0 Y:0 Width:50 Height:20} Top, Left [] ^-\n" +
                "bar {X:0 Y:0 Width:300 Height:20} Top, Left [] ^-\n";

            List<F.Control> f = Layout.LoadF();
            Assert.Equal(expected, string.Concat(f.Select(Dump)));
            // f[0].Children[1] is panel and its first child is deep, so going up Parent twice from
            // deep must reach the very same win object.
            Assert.Same(f[0], f[0].Children[1].Children[0].Parent.Parent);
            Assert.Equal(expected, string.Concat(Layout.LoadX().Select(Dump)));
        }

        /// <summary>
        /// The cases are a non-numeric bounds attribute, a non-numeric nested height, a root other
        /// than xfrippery, and an unclosed root.
        /// </summary>
        [Theory]
        [InlineData("<xfrippery><control><bounds left='10px' /></control></xfrippery>")]
        [InlineData("<xfrippery><control><control><height>tall</height></control></control></xfrippery>")]
        [InlineData("<gui><control /></gui>")]
        [InlineData("<xfrippery>")]
        public void Load_BadLayoutGivesNull(string xml)
        {
            Assert.Null(Layout.LoadF(xml));
            Assert.Null(Layout.LoadX(xml));
        }

        [Fact]
        public void Load_MissingFileGivesNull()
        {
            Assert.Null(F.GUIReader.Load<F.Control>("no-such-layout.xml"));
            // An empty path yields null, just as a missing file does.
            Assert.Null(X.GUIReader.Load<X.Control>(string.Empty));
        }
    }
}
