// Stand-in for the XNA Framework 1.0 devices and screen, driven by standard input. Each frame
// applies at most one input line (a line that has not arrived yet means no input that frame);
// when standard input has ended and its lines are used up, the window closes. The lines:
//   mouse X Y [left] [right] [middle]   the mouse is there with those buttons held, from now on
//   keys K1 K2 ...                      those Keys are held during this frame only
//   type TEXT                           TEXT typed on a US keyboard, a character a frame
//   pad back                            the game pad's Back button is held this frame
//   wait N                              N frames with no new input
//   screen                              prints what the last frame drew
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    /// <summary>Lets other stand-ins (the font) record what they draw for the `screen` line.</summary>
    public static class StandInScreen
    {
        public static void RecordText(string text, Vector2 position, Color color)
        {
            StandIn.Record("text \"" + text + "\" at " + F(position.X) + "," + F(position.Y) + " color " + StandIn.Format(color));
        }

        private static string F(float f) { return f.ToString(CultureInfo.InvariantCulture); }
    }

    internal static class StandIn
    {
        internal static KeyboardState keyboard = new KeyboardState();
        internal static MouseState mouse = new MouseState();
        internal static bool padBack;

        private static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        private static volatile bool inputEnded;
        private static Thread reader;
        private static Queue<Keys[]> pendingFrames = new Queue<Keys[]>();
        private static List<string> drawn = new List<string>();
        private static long frameNumber;

        private const string Plain = "`1234567890-=[]\\;',./";
        private const string Shifted = "~!@#$%^&*()_+{}|:\"<>?";
        private static readonly Keys[] SymbolKeys = new Keys[]
        {
            Keys.OemTilde, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0,
            Keys.OemMinus, Keys.OemPlus, Keys.OemOpenBrackets, Keys.OemCloseBrackets, Keys.OemPipe,
            Keys.OemSemicolon, Keys.OemQuotes, Keys.OemComma, Keys.OemPeriod, Keys.OemQuestion
        };

        private static void StartReader()
        {
            if (reader != null) return;
            reader = new Thread(delegate ()
            {
                string line;
                while ((line = System.Console.In.ReadLine()) != null) lines.Enqueue(line);
                inputEnded = true;
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>Takes this frame's input; false when the window closes (input ended and used up).</summary>
        internal static bool NextFrame(Game game)
        {
            StartReader();
            // The keyboard and the Back button are cleared at the start of every frame, so unlike
            // a real device a key is down only in the frame that its line or queued entry applies
            // to; the mouse keeps its last state.
            keyboard = new KeyboardState();
            padBack = false;
            frameNumber++;
            if (pendingFrames.Count > 0)
            {
                keyboard = new KeyboardState(pendingFrames.Dequeue());
                return true;
            }
            string line;
            if (!lines.TryDequeue(out line))
            {
                if (!inputEnded) return true;
                if (!lines.TryDequeue(out line)) return false;
            }
            Apply(line, game);
            return true;
        }

        private static void Apply(string line, Game game)
        {
            string trimmed = line.Trim();
            int space = trimmed.IndexOf(' ');
            string verb = space < 0 ? trimmed : trimmed.Substring(0, space);
            string rest = space < 0 ? string.Empty : trimmed.Substring(space + 1);
            string[] words = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "mouse":
                    int x, y;
                    if (words.Length < 2 || !int.TryParse(words[0], out x) || !int.TryParse(words[1], out y))
                    {
                        Warn(line);
                        return;
                    }
                    List<string> held = new List<string>(words);
                    // The scroll wheel value is always 0 here.
                    mouse = new MouseState(x, y, 0, State(held.Contains("left")), State(held.Contains("middle")), State(held.Contains("right")));
                    break;
                case "keys":
                    List<Keys> keys = new List<Keys>();
                    foreach (string w in words)
                    {
                        Keys k;
                        if (Enum.TryParse<Keys>(w, true, out k)) keys.Add(k);
                        else Warn(line);
                    }
                    keyboard = new KeyboardState(keys.ToArray());
                    break;
                case "type":
                    string text = line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 4);
                    if (text.StartsWith(" ")) text = text.Substring(1);
                    bool first = true;
                    foreach (char c in text)
                    {
                        Keys[] press = KeysFor(c);
                        if (press == null) continue;
                        if (first) keyboard = new KeyboardState(press);
                        else
                        {
                            pendingFrames.Enqueue(new Keys[0]);
                            pendingFrames.Enqueue(press);
                        }
                        first = false;
                    }
                    break;
                case "pad":
                    if (rest.Trim() == "back") padBack = true;
                    else Warn(line);
                    break;
                case "wait":
                    int n;
                    if (!int.TryParse(rest.Trim(), out n)) Warn(line);
                    for (int i = 1; i < n; i++) pendingFrames.Enqueue(new Keys[0]);
                    break;
                case "screen":
                    PrintScreen(game);
                    break;
                case "":
                    break;
                default:
                    Warn(line);
                    break;
            }
        }

        private static ButtonState State(bool pressed) { return pressed ? ButtonState.Pressed : ButtonState.Released; }

        private static void Warn(string line)
        {
            System.Console.Error.WriteLine("stand-in: input line not understood: " + line);
        }

        /// <summary>The keys a US keyboard presses for a character, LeftShift first where needed.</summary>
        private static Keys[] KeysFor(char c)
        {
            if (c >= 'a' && c <= 'z') return new Keys[] { Keys.A + (c - 'a') };
            if (c >= 'A' && c <= 'Z') return new Keys[] { Keys.LeftShift, Keys.A + (c - 'A') };
            if (c == ' ') return new Keys[] { Keys.Space };
            int i = Plain.IndexOf(c);
            if (i >= 0) return new Keys[] { SymbolKeys[i] };
            i = Shifted.IndexOf(c);
            if (i >= 0) return new Keys[] { Keys.LeftShift, SymbolKeys[i] };
            return null;
        }

        internal static void BeginDraw() { drawn.Clear(); }

        internal static void Record(string entry) { drawn.Add(entry); }

        internal static void RecordClear(Color color) { Record("clear " + Format(color)); }

        internal static void RecordSprite(Texture2D texture, Rectangle destination, Rectangle? source, Color color)
        {
            string name = texture.SourceName ?? (texture.Width + "x" + texture.Height);
            Record("sprite " + name + " dest " + Format(destination) + " source " + (source.HasValue ? Format(source.Value) : "full") + " color " + Format(color));
        }

        internal static void RecordPrimitives(PrimitiveType type, int count, BasicEffect effect)
        {
            StringBuilder sb = new StringBuilder("primitives " + type + " " + count);
            if (effect != null)
            {
                Matrix m = effect.World;
                float[] v = { m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44 };
                sb.Append(" world");
                foreach (float f in v) sb.Append(' ').Append(f.ToString(CultureInfo.InvariantCulture));
                Vector3 d = effect.DiffuseColor;
                sb.Append(" diffuse " + F(d.X) + "," + F(d.Y) + "," + F(d.Z) + " alpha " + F(effect.Alpha));
            }
            Record(sb.ToString());
        }

        private static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

        internal static string Format(Color c) { return c.R + "," + c.G + "," + c.B + "," + c.A; }

        private static string Format(Rectangle r) { return r.X + "," + r.Y + "," + r.Width + "," + r.Height; }

        private static void PrintScreen(Game game)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("screen frame " + (frameNumber - 1));
            sb.AppendLine("title \"" + game.Window.Title + "\"");
            sb.AppendLine("fullscreen " + (game.graphicsManager != null && game.graphicsManager.IsFullScreen));
            foreach (string entry in drawn) sb.AppendLine(entry);
            sb.AppendLine("end screen");
            System.Console.Out.Write(sb.ToString());
            System.Console.Out.Flush();
        }
    }
}
