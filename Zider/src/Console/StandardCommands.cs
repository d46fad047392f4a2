/*
 * Console commands that let a player control the running ZiderGame: quit, toggle fullscreen, load
 * and save a map file, switch input to editing, and show or style the map grid and bounds
 * rectangle. OnConnect registers each command under a resource-defined name and subscribes to the
 * game's MapChanged event; OnDisconnect undoes both. Every command returns early without acting
 * unless the base class reports a connection. The bounds rectangle's size is driven by two
 * controllers kept in a list, which is rebuilt whenever the map changes and emptied on disconnect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Microsoft.Xna.Framework;

using Axiom.Controllers;
using Axiom.Controllers.Canned;

using xGameConsoleXNA;
using xGameConsoleXNA.GenericCommands;

using Zider.Collections;
using Zider.Components;
using Zider.Interfaces;
using Zider.Commands;
using Zider.Controllers;

namespace Zider.Console
{
    /// <summary>
    /// A set of commands that apply to the Zider game/engine.
    /// </summary>
    public class StandardCommands : BaseCommands
    {
        #region Members

        #region Fields
        /// <summary>
        /// Game instance every command acts on, set only by the constructors.
        /// </summary>
        ZiderGame game;
        #endregion

        #region Properties
        public ZiderGame Engine { get { return game; } }
        #endregion

        #region Commands

        #region Engine
        [Category("Engine")]
        [Description("Quits the game.")]
        public string DoQuit(string[] args)
        {
            // Exiting needs both the connected flag and a command manager; otherwise the command
            // does nothing and still returns an empty string.
            if (mblnIsConnected && mobjManager != null)
            {
                game.Exit();
            }
            return String.Empty;
        }

        [Category("Engine")]
        [Description("Toggles between fullscreen and windowed modes.")]
        public string ToggleFullScreen(string[] args)
        {
            if (mblnIsConnected &&
                mobjManager != null)
            {
                game.graphics.ToggleFullScreen();
            }
            return String.Empty;
        }
        [Category("Engine")]
        [Description("Loads a map from a file.")]
        public string LoadMap(string[] args)
        {
            if (mblnIsConnected &&
                mobjManager != null)
            {
                // Runs the manager's argument processing here only when the manager has not
                // already done it, so the path is built from processed arguments either way.
                if (!mobjManager.AutoProcessArguments)
                {
                    args = mobjManager.ProcessArguments(args);
                }

                // The arguments are joined with spaces so a path containing spaces, split into
                // several words, becomes one path again. No arguments give an empty path, which,
                // like any path that cannot be resolved, is reported as one with invalid characters.
                string path = string.Join(" ", args ?? new string[0]);
                try
                {
                    // GetFullPath resolves relative paths against the current working directory
                    // and throws ArgumentException for an empty path or one with invalid
                    // characters.
                    path = Path.GetFullPath(path);
                }
                catch (ArgumentException)
                {
                    Print(Properties.Resources.InvalidPathChars);
                    return null;
                }

                // Only the directory part is checked against GetInvalidPathChars; the file name is
                // checked separately below against the larger GetInvalidFileNameChars set, which
                // also includes separators and wildcards.
                if (Path.GetDirectoryName(path).IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    Print(Properties.Resources.InvalidPathChars);
                    return null;
                }
                
                if (Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    Print(Properties.Resources.InvalidFileChars);
                    return null;
                }

                // Failures print a message and return null, while success returns an empty string,
                // so callers can tell the two apart.
                if (!File.Exists(path))
                {
                    Print(Properties.Resources.FileDoesNotExist);
                    return null;
                }

                // The resolved path is handed to a new MapLoader component added to the game's
                // components, rather than read here.
                game.Components.Add(new Components.MapLoader(game, path));

            }
            return String.Empty;
        }

        [Category("Engine")]
        [Description("Saves the curent map to a file.")]
        public string SaveMap(string[] args)
        {
            if (mblnIsConnected &&
                mobjManager != null)
            {
                if (!mobjManager.AutoProcessArguments)
                {
                    args = mobjManager.ProcessArguments(args);
                }

                string path = string.Join(" ", args ?? new string[0]);
                try
                {
                    path = Path.GetFullPath(path);
                }
                catch (ArgumentException)
                {
                    Print(Properties.Resources.InvalidPathChars);
                    return null;
                }

                if (Path.GetDirectoryName(path).IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    Print(Properties.Resources.InvalidPathChars);
                    return null;
                }

                if (Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    Print(Properties.Resources.InvalidFileChars);
                    return null;
                }

                // Unlike LoadMap, the file need not exist; only its containing directory must, so
                // saving can create a new file.
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Print(Properties.Resources.DirectoryNameDoesNotExist);
                    return null;
                }

                // The saver is built over the game's current map and writes it to the validated
                // path in the call below.
                Classes.MapSaver m = new Classes.MapSaver(game, game.CurrentMap);

                m.Save(path);
                m = null;

            }
            return String.Empty;
        }
        [Category("Engine")]
        [Description("Enables/Disables editor mode.")]
        public string StartEditor(string[] args)
        {
            // Editing mode replaces input handling: the command list is cleared, then GUIInput is
            // added before BlockEditor, so GUIInput comes first in the list.
            if (!mblnIsConnected) return String.Empty;
            CommandList list = game.inputManager.Commands;
            list.Clear();
            list.AddLast(new GUIInput(game.inputManager));
            list.AddLast(new BlockEditor(game.inputManager));
            // The GUI is emptied before the desktop widgets are loaded, so a repeated call does
            // not stack duplicate widgets.
            game.GUI.Clear();

            game.Console.Print(Properties.Resources.LoadingDesktopWidgets + Properties.Resources.DottedPause);
            LoadDesktopGUI();
            game.Console.Print(Properties.Resources.DottedPause + " " + Properties.Resources.Done);

            return String.Empty;
        }

        /// <summary>
        /// Holds the controllers created for the bounds rectangle so they can later be removed from
        /// the game's controller manager.
        /// </summary>
        private List<Controller> mapBoundsControllers = new List<Controller>();
        
        [Category("Engine")]
        [Description("Shows/Hides the map boundary indicator.")]
        public string ShowBounds(string[] args)
        {
            if (!mblnIsConnected) return String.Empty;
            RectangleRenderer rect = Helpers.FindComponent<RectangleRenderer>(game.Components);
            // The bounds rectangle is looked up by the MapBoundsKey name in the RectangleRenderer
            // found among the game components.
            RectangleRenderer.RectangleInfo item = rect.NamedRectangles[Properties.Resources.MapBoundsKey];
            bool vis = item.Visible;

            if ((args != null) && (args.Length > 0))
            {
                // With an argument, visibility is set from it; TryParse yields false for text that
                // is not a boolean, so "yes" hides the rectangle while "true" shows it.
                bool.TryParse(args[0], out vis);
                item.Visible = vis;
            }
            else
            {
                item.Visible = !item.Visible;
            }
            return vis.ToString();
        }

        [Category("Engine")]
        [Description("Sets the grid style.")]
        public string GridStyle(string[] args)
        {
            if (!mblnIsConnected) return String.Empty;
            GridRenderer r = Helpers.FindComponent<GridRenderer>(game.Components);
            GridRenderer.GridType type = r.GridStyle;

            if ((args != null) && (args.Length > 0))
            {
                try
                {
                    // The style name is parsed case-insensitively, so "points" selects Points; an
                    // unknown name throws, the exception is swallowed, and the current style is
                    // reassigned unchanged.
                    type = (GridRenderer.GridType)Enum.Parse(type.GetType(), args[0], true);
                }
                catch
                {
                }

                r.GridStyle = type;
            }
            else
            {
                // With no argument, the style flips between Lines and Points; any other style is
                // left as it is.
                switch (r.GridStyle)
                {
                    case GridRenderer.GridType.Lines:
                        r.GridStyle = GridRenderer.GridType.Points;
                        break;

                    case GridRenderer.GridType.Points:
                        r.GridStyle = GridRenderer.GridType.Lines;
                        break;
                }
            }
            return type.ToString();
        }

        [Category("Engine")]
        [Description("Shows/Hides the map grid.")]
        public string ShowGrid(string[] args)
        {
            if (!mblnIsConnected) return String.Empty;
            GridRenderer grid = Helpers.FindComponent<GridRenderer>(game.Components);
            float w = game.CurrentMap.MapWidth;
            float h = game.CurrentMap.MapHeight;
            float blockWidth = game.CurrentMap.BlockWidth;
            float blockHeight = game.CurrentMap.BlockHeight;

            // Grid size is recomputed from the current map on every call, so it tracks resizes;
            // for example, 20 blocks of width 16 give a grid 320 units wide.
            w *= blockWidth;
            h *= blockHeight;

            grid.SetGridSize(w, h);
            grid.SetCellSize(blockWidth, blockHeight);

            bool vis = grid.Visible;
            if ((args != null) && (args.Length > 0))
            {
                // As in ShowBounds, an argument that is not a boolean parses to false and hides
                // the grid.
                bool.TryParse(args[0], out vis);
                grid.Visible = vis;
            }
            else
            {
                grid.Visible = !grid.Visible;
            }
            return vis.ToString();
        }
        #endregion
        #endregion

        #endregion

        /// <summary>
        /// Creates the command set without a console, using the base class's parameterless
        /// constructor.
        /// </summary>
        public StandardCommands(ZiderGame game)
        {
            this.game = game;
            
        }
        //
        // Summary:
        //     Constructs a default commandline object.
        //
        // Parameters:
        //   Console:
        //     The Console object associated with this commandline.
        public StandardCommands(ZiderGame game, xGameConsoleXNA.Console Console) : base(Console)
        {
            // Passes the console to the base class, which this command set is then associated
            // with.
            this.game = game;
            
        }

        public override void OnConnect(CommandManager Manager, CommandExtenderManager ExtenderManager)
        {
            // The base connection runs first, before any command is registered or any controller
            // is created.
            base.OnConnect(Manager, ExtenderManager);
            DoAddCommand(Properties.Resources.CMD_quit, new CommandCallback(DoQuit));
            DoAddCommand(Properties.Resources.CMD_fullscreen, new CommandCallback(ToggleFullScreen));
            DoAddCommand(Properties.Resources.CMD_loadmap, new CommandCallback(LoadMap));
            DoAddCommand(Properties.Resources.CMD_editor, new CommandCallback(StartEditor));
            DoAddCommand(Properties.Resources.CMD_showbounds, new CommandCallback(ShowBounds));
            DoAddCommand(Properties.Resources.CMD_showgrid, new CommandCallback(ShowGrid));
            DoAddCommand(Properties.Resources.CMD_savemap, new CommandCallback(SaveMap));
            DoAddCommand(Properties.Resources.CMD_gridstyle, new CommandCallback(GridStyle));
            // MapChanged is subscribed here so the bounds controllers can be rebuilt for each new
            // map.
            game.MapChanged += new ZiderGame.MapChangeEventHandler(MapChanged);

            // OnDisconnect drops the list, so each connect starts a new one.
            mapBoundsControllers = new List<Controller>();
            CreateMapBoundsController();
        }

        /// <summary>
        /// Removes the old controllers before creating new ones, so only one pair drives the bounds
        /// rectangle; the new pair reads game.map rather than the event arguments.
        /// </summary>
        private void MapChanged(object sender, Map value, Map oldvalue)
        {
            DeleteMapBoundsControllers();
            CreateMapBoundsController();
        }

        public override void OnDisconnect()
        {
            base.OnDisconnect();
            DeleteMapBoundsControllers();
            // Removal with a newly created delegate works because delegates compare equal when
            // they share the same target and method.
            game.MapChanged -= new ZiderGame.MapChangeEventHandler(MapChanged);

            // A reconnect creates the list again in OnConnect.
            mapBoundsControllers = null;
        }


        /// <summary>
        /// Removes each tracked controller from the controller manager, then clears the list so a
        /// later call does not remove them again.
        /// </summary>
        private void DeleteMapBoundsControllers()
        {
            foreach (Controller c in mapBoundsControllers)
                game.ControllerManager.Controllers.Remove(c);

            mapBoundsControllers.Clear();
        }
        private void CreateMapBoundsController()
        {
            // Map width and height are the sources, and the bounds rectangle's width and height
            // are the targets. Both pairs share one AssignmentControllerFunction instance and are
            // recorded in mapBoundsControllers.
            MapSize w = new MapSize(game.map, MapSize.SourceValue.Width);
            MapSize h = new MapSize(game.map, MapSize.SourceValue.Height);

            RectangleRenderer rr = Helpers.FindComponent<RectangleRenderer>(game.Components);
            RectangleRenderer.RectangleInfo ri =
            rr.NamedRectangles[Zider.Properties.Resources.MapBoundsKey];
            RectangleInfoValue boundsWidth = new RectangleInfoValue(ri, RectangleInfoValue.SourceValue.Width);
            RectangleInfoValue boundsHeight = new RectangleInfoValue(ri, RectangleInfoValue.SourceValue.Height);
            AssignmentControllerFunction func = new AssignmentControllerFunction();
            
            mapBoundsControllers.Add(game.ControllerManager.CreateController(w, boundsWidth, func));
            mapBoundsControllers.Add(game.ControllerManager.CreateController(h, boundsHeight, func));
        }

        private void LoadDesktopGUI()
        {
            Classes.Widgets.ButtonTexturesWidget w =
            new Classes.Widgets.ButtonTexturesWidget(
                Helpers.CreateWidget(this.game, "Zider.Resources.ButtonTexturesWidget.xml", "root"));
            this.game.gui.Add(Properties.Resources.ButtonTextures, w);
            w.Width = 128;
            w.Height = 64;
            // Width is set before Left because the position depends on it: the widget sits 4 units
            // from the right edge, so an 800-wide viewport gives Left = 800 - 132 = 668.
            w.Left = game.cam.Viewport.Width - (w.Width + 4);
            w.Top = 4;
        }
        
    }
}
