/*
 * Loads a game as a step-by-step state machine that advances one step per Update, so console
 * output can appear between steps. The constructor splits the game file into a folder and a file
 * name and makes that folder the current directory. On its first Initialize the component takes
 * the list returned by Helpers.HoldComponents and keeps it until the final step. Update then
 * creates the console, renderers and input components. It loads the XML file, reads the title,
 * description and script, and finally removes itself. The held components are restored and the
 * collected script is run through the console.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xGameConsoleXNA;
using Res = Zider.Properties.Resources;
using Settings = Zider.Properties.Settings;

namespace Zider.Components
{
    public class GameLoader : GameComponent
    {
        public enum LoadSteps
        {
            LoadFile,		// Load a game file
            ParseTitle,		// Game name
            ParseDescription,
            ParseGameScript,	// Parse the game script
            InitGame,		// Create components/console needed to interact with the game
            Done,
        }

        protected ZiderGame game;
        protected string gameFile = String.Empty;
        /// <summary>
        /// Starts at InitGame rather than LoadFile, so the console exists before any file step
        /// prints to it.
        /// </summary>
        protected LoadSteps currentStep = LoadSteps.InitGame;
        protected SpriteBatch sb;
        /// <summary>
        /// Initialize may run again because the component re-adds itself below; this flag keeps the
        /// held list and the XML document from being replaced.
        /// </summary>
        private bool hasBeenInit = false;
        private XmlDocument doc;
        protected string path;
        /// <summary>
        /// Filled during ParseGameScript and executed at Done; with no game file it is still empty
        /// when it runs.
        /// </summary>
        StringCollection gameScript = new StringCollection();
        List<IGameComponent> gameComponentList;

        public GameLoader(ZiderGame game, string gameFile) : base(game)
        {
            this.game = game;
            this.gameFile = gameFile;
            // With no game file there is nothing to resolve, and the current directory is kept.
            if (gameFile == String.Empty) return;
            path = Path.GetFullPath(gameFile);
            path = Path.GetDirectoryName(path);
            this.gameFile = Path.GetFileName(gameFile);
            Environment.CurrentDirectory = path;
        }

        public override void Initialize()
        {
            if (!hasBeenInit)
            {
                sb = new SpriteBatch(game.GraphicsDevice);
                doc = new XmlDocument();
                gameComponentList = Helpers.HoldComponents(game, true);
                // Drops itself from the held list, so the restore at Done does not bring this
                // loader back.
                gameComponentList.Remove(this);
                hasBeenInit = true;
                game.Components.Add(this); // make sure this is in for next time
            }
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            switch (currentStep)
            {
                case (LoadSteps.InitGame):
                    AddGameComponents();
                    game.Console.Print(Res.InitComponents + Res.DottedPause);
                    // With no game file, the file steps are skipped and the empty script is run.
                    currentStep = gameFile == String.Empty ? LoadSteps.Done : LoadSteps.LoadFile;
                    break;
                case (LoadSteps.LoadFile):
                    game.Console.Print(Res.LoadingFile + " " + gameFile);
                    // Any load error, including a wrong root element, propagates out of Update,
                    // and currentStep stays at LoadFile.
                    try
                    {
                        doc.Load(Path.Combine(path, gameFile));
                        // The root element must be named Res.XML_game; an XML file with any other
                        // root is rejected even if it parses.
                        if (doc.DocumentElement.Name != Res.XML_game)
                        {
                            throw new InvalidDataException(Res.FileIsNotAValidGameFile);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    currentStep = LoadSteps.ParseTitle;
                    break;
                case (LoadSteps.ParseTitle):
                    // A missing title is not caught here, so the exception from ParseStringNode
                    // leaves Update.
                    ParseStringNode(doc.DocumentElement, Res.XML_title, out game.gameTitle);
                    game.Console.Print(Res.GameTitle + game.GameTitle);
                    game.Window.Title = game.GameTitle;
                    currentStep = LoadSteps.ParseDescription;
                    break;
                case (LoadSteps.ParseDescription):
                    // The description is optional: when the element is missing, ParseStringNode
                    // throws before assigning, so game.gameDescription keeps its earlier value.
                    try
                    {
                        ParseStringNode(doc.DocumentElement, Res.XML_description, out game.gameDescription);
                    }
                    catch (Exception) { }
                    game.Console.Print(Res.GameDescription + game.GameDescription);
                    currentStep = LoadSteps.ParseGameScript;
                    break;
                case (LoadSteps.ParseGameScript):
                    game.Console.Print(Res.ProcessingScript + Res.DottedPause);
                    Helpers.ProcessScript(gameScript, Path.Combine(path, gameFile), doc.DocumentElement, true);
                    game.Console.Print(Res.DottedPause + Res.ScriptProcessed);
                    currentStep = LoadSteps.Done;
                    break;
                case (LoadSteps.Done):
                    // Removed before the script runs, so later Updates do not enter Done again
                    // through this component.
                    game.Components.Remove(this);
                    Helpers.RestoreComponents(game, gameComponentList);
                    game.Console.Print(Res.ExecutingGameScript);
                    game.Console.Console.CommandManager.Execute(gameScript, null);
                    break;
            }
            base.Update(gameTime);
        }

        void AddGameComponents()
        {
            Settings settings = Settings.Default;
            game.console = new ConsoleComponent(game);

            game.console.Console.ConsoleSpeed = 0.5f;
            game.console.Console.MaxConsolePercentage = 100.0f;
            Rectangle r = new Rectangle(0, 0, 640, 480);
            // The console is a fixed 640×480 rectangle; half the viewport width and height are
            // passed to Helpers.CenterRectangle.
            game.console.Bounds = Helpers.CenterRectangle(r, game.cam.ViewportWidth / 2, game.cam.ViewportHeight / 2);
            game.console.LineSpacing = 4;
            game.console.Font = game.content.Load<Nuclex.Fonts.BitmapFont>(Res.ConsoleFont);

            game.Components.Add(game.console);

            // Debug commands
            game.console.ExtenderManager.Add(new xGameConsoleXNA.GenericCommands.GenericCommands(game.console.Console), true);


            // Draws user interface 'Widgets'
            game.gui = new GUIRenderer(game);
            game.Components.Add(game.gui);

            // Draws boundary lines around the map bounds
            RectangleRenderer rr = new RectangleRenderer(game);
            // Map bounds in pixels are block counts times block size; for example, 20 blocks of 32
            // pixels gives a width of 640.
            int mapBoundX = (int)(game.CurrentMap.mapWidth * game.CurrentMap.blockWidth);
            int mapBoundY = (int)(game.CurrentMap.mapHeight * game.CurrentMap.blockHeight);

            Color mapBoundColor = new Color(settings.DefaultMapBorderColorR,
                settings.DefaultMapBorderColorG,
                settings.DefaultMapBorderColorB,
                settings.DefaultMapBorderColorA);

            rr.NamedRectangles.Add(Res.MapBoundsKey, new RectangleRenderer.RectangleInfo(new Rectangle(0, 0, mapBoundX, mapBoundY), mapBoundColor, settings.MapBoundaryVisible));
            game.Components.Add(rr);

            // Game commands: they need the RectangleRenderer and its map bounds rectangle
            AddConsoleCommands();

            // Draws the grid over the game
            Color gridColor = new Color(settings.DefaultGridColorR,
                settings.DefaultGridColorG,
                settings.DefaultGridColorB,
                settings.DefaultGridColorA);

            GridRenderer gr = new GridRenderer(game, game.CurrentMap.blockWidth, game.CurrentMap.blockHeight);
            gr.GridColor = gridColor;
            gr.Visible = settings.GridVisible;
            game.Components.Add(gr);

            // Draws the map, all blocks, everything
            game.Components.Add(new MapRenderer(game));

            // Input component
            game.inputManager = new InputManager(game);
            // controllerManager is added but not created here, so it must already exist on the
            // game before this step.
            game.Components.Add(game.controllerManager);
            game.Components.Add(game.inputManager);
        }

        void AddConsoleCommands()
        {
            game.console.ExtenderManager.Add(new Zider.Console.StandardCommands(game, game.console.Console), true);
        }

        void ParseStringNode(XmlNode parentnode, string name, out string value)
        {
            XmlNode node = parentnode.SelectSingleNode(name);
            // Res.RKEY in the message is replaced by the element name that was not found.
            if (node == null) throw new InvalidDataException(Res.CouldNotFindNamedElement.Replace(Res.RKEY, name));
            value = node.InnerText;
        }
    }
}
