/*
 * Exercises engine classes directly, outside a program run. The animation set steps through frame
 * ranges, the camera turns its up vector, the GUI widget draws, the widget's texture-name event
 * fires, and TextureInfo updates with no file or game. Step builds a GameTime in which only the
 * last of the four time spans, the elapsed time the tests advance by, is set. The widget test
 * reads a private static list of draw records from a StandIn type in the assembly that holds
 * StandInScreen. It clears that list, draws, and compares the text records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Nuclex.Fonts;
using Xunit;
using Zider.Animation;
using Zider.Classes;
using Zider.Collections;

namespace Zider.Tests
{
    /// <summary>
    /// Classes that no run of the program reaches in these ways, called directly.
    /// </summary>
    public class ClassTests
    {
        /// <summary>
        /// Only the last span is non-zero, so Update sees exactly the given number of seconds since
        /// the previous step.
        /// </summary>
        static GameTime Step(double seconds) { return new GameTime(TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.FromSeconds(seconds)); }

        [Fact]
        public void NamedAnimationsStayInTheirFrameRange()
        {
            AnimationSet<int> a = new AnimationSet<int>(0, 1, 2, 3, 4, 5, 6, 7);
            // Frames 4 to 7 at 8 per second, looping. 0.1875 s is 1.5 frames, so index 4 + 1 gives
            // frame 5.
            a.AddAnimation("walk", new AnimationInfo(4, 7, 8, true));
            // Frames 2 to 3, not looping. A full second is 8 frames, far past the end, so it stops
            // on 3 and reports that it is finished.
            a.AddAnimation("jump", new AnimationInfo(2, 3, 8, false));
            a.Play("walk");
            a.Update(Step(0.1875)); // 1.5 frames
            Assert.Equal(5, a.CurrentFrame);
            a.Update(Step(1.125)); // 9 more: 10.5 wraps to 2.5
            Assert.Equal(6, a.CurrentFrame);
            a.Play("jump");
            a.Update(Step(1));
            Assert.Equal(3, a.CurrentFrame);
            Assert.True(a.AnimationFinished);
        }

        [Fact]
        public void PitchAndRollTurnTheUpVector()
        {
            Camera c = new Camera();
            // A 90-degree roll swings the up vector to X = -1. A 90-degree pitch on a new camera
            // swings it to Z = 1. Both are compared to 4 decimal places.
            c.Roll(90);
            Assert.Equal(-1, c.Orientation.X, 4);
            c = new Camera();
            c.Pitch(90);
            Assert.Equal(1, c.Orientation.Z, 4);
        }

        [Fact]
        public void WidgetDrawsItsWholeImageAndItsTextInsideIt()
        {
            List<string> drawn = (List<string>)typeof(StandInScreen).Assembly.GetType("Microsoft.Xna.Framework.StandIn")
                .GetField("drawn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            GraphicsDevice device = new GraphicsDevice();
            GUIWidget w = new GUIWidget { Left = 40, Top = 30, Width = 100, Height = 20, Font = new BitmapFont(),
                Texture = new Texture2D(device, 4, 4, 1, ResourceUsage.None, SurfaceFormat.Color) };
            SpriteBatch sb = new SpriteBatch(device);
            // Cleared first so only this test's two draws are compared.
            drawn.Clear();
            sb.Begin();
            w.Draw(Step(0), sb); // no text yet
            w.Text = "hi";
            w.Draw(Step(0), sb);
            sb.End();
            // The 4x4 texture is stretched over the widget's full 100x20 bounds on both draws.
            // Text is drawn only on the second draw, once Text is set, at the widget's top-left
            // corner 40,30.
            Assert.Equal(new[] { "sprite 4x4 dest 40,30,100,20 source full color 255,255,255,255", "sprite 4x4 dest 40,30,100,20 source full color 255,255,255,255",
                "text \"hi\" at 40,30 color 255,255,255,255" }, drawn);
        }

        [Fact]
        public void BeforeTextureNameHandlerReadsTheIncomingName()
        {
            GUIWidget w = new GUIWidget();
            // The handler receives the name by reference, so what it assigns is what the property
            // stores.
            w.BeforeTextureName += (ref string name) => name = name.ToUpper();
            w.TextureName = "tiles";
            Assert.Equal("TILES", w.TextureName);
        }

        [Fact]
        public void TextureInfoWithoutFileOrGameDoesNotThrowOnUpdate()
        {
            // A null texture with a null game must not throw on update.
            new TextureInfo((Texture2D)null).Update(null);
            string file = Path.Combine(AppContext.BaseDirectory, "Zider.dll"); // any file that is there
            TextureInfo t = new TextureInfo(null, file) { SourceFile = file };
            t.Update(null);
            // A source file is set, but there is no game to load it with, so the texture stays
            // marked as needing an update.
            Assert.True(t.TextureNeedsUpdate);
        }
    }
}
