using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Fonts;
using xGameConsoleXNA;
using Zider.Properties;

namespace Zider.Components
{
    /// <summary>
    /// Hosts the in-game console. It owns the console, the console's command manager and the
    /// extender manager that registers command sets with it. The toggle key from the settings
    /// opens and closes the console, the keyboard goes to the console while it is open, and the
    /// console is drawn in its share of Bounds.
    /// </summary>
    public class ConsoleComponent : DrawableGameComponent
    {
        protected ZiderGame game;
        private xGameConsoleXNA.Console console;
        private CommandExtenderManager extenderManager;
        private SpriteBatch sb;
        private BitmapFont font;
        private Rectangle bounds;
        private int lineSpacing;
        private KeyboardState previousKeys;

        public ConsoleComponent(ZiderGame game)
            : base(game)
        {
            this.game = game;
            console = new xGameConsoleXNA.Console();
            extenderManager = new CommandExtenderManager(console.CommandManager);
            // The other components keep the default order 0, so the open console covers them.
            DrawOrder = 1;
        }

        public xGameConsoleXNA.Console Console { get { return console; } }

        public CommandExtenderManager ExtenderManager { get { return extenderManager; } }

        /// <summary>
        /// The area the fully opened console covers.
        /// </summary>
        public Rectangle Bounds { get { return bounds; } set { bounds = value; } }

        /// <summary>
        /// Extra pixels between two lines of text.
        /// </summary>
        public int LineSpacing { get { return lineSpacing; } set { lineSpacing = value; } }

        public BitmapFont Font { get { return font; } set { font = value; } }

        public void Print(string text)
        {
            console.Print(text);
        }

        public override void Initialize()
        {
            base.Initialize();
            sb = new SpriteBatch(GraphicsDevice);
        }

        public override void Update(GameTime gameTime)
        {
            // Only a press counts, so holding the toggle key does not flip the console every frame.
            // The frame that toggles does not type, so the toggle key never reaches the entry line.
            KeyboardState keys = Keyboard.GetState();
            Keys toggle = Settings.Default.ConsoleKeyToggle;
            if (keys.IsKeyDown(toggle) && previousKeys.IsKeyUp(toggle))
            {
                if (console.State == xGameConsoleXNA.Console.ConsoleState.Open || console.State == xGameConsoleXNA.Console.ConsoleState.Opening)
                    console.State = xGameConsoleXNA.Console.ConsoleState.Closing;
                else
                    console.State = xGameConsoleXNA.Console.ConsoleState.Opening;
            }
            else if (console.State == xGameConsoleXNA.Console.ConsoleState.Open)
            {
                console.ProcessKeys(keys);
            }
            previousKeys = keys;
            console.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Texture2D white;
            if (console.IsVisible && font != null && game.GetGUITexture(Resources.WhiteTexture, out white))
            {
                Rectangle area = bounds;
                area.Height = (int)(bounds.Height * console.CurrentConsolePercentage / 100.0f);
                sb.Begin(SpriteBlendMode.AlphaBlend);
                sb.Draw(white, area, new Color(0, 0, 0, 192));
                sb.End();

                // The entry line sits at the bottom of the open area; the newest entries stack
                // above it as far as the area reaches.
                int step = font.BoundingBox.Height + lineSpacing;
                int y = area.Bottom - step;
                if (y >= area.Top)
                    font.DrawString(new Vector2(area.X, y), console.Entryline + console.Cursor, Color.White);
                for (int i = console.Entries.Count - 1; i >= 0 && y - step >= area.Top; i--)
                {
                    y -= step;
                    font.DrawString(new Vector2(area.X, y), console.Entries[i], Color.White);
                }
            }
            base.Draw(gameTime);
        }
    }
}
