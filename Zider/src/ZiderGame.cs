/*
 * Hosts the game. It owns the graphics device manager, the content manager, the current map, the
 * camera, the GUI textures, the fonts and the pointer state, and exposes them to components
 * through properties. Initialize builds the controller manager, a blank map, the sprite batch and
 * an orthographic camera, then queues a GameLoader for the file named on the command line.
 * LoadGraphicsContent fills guiTextures with the dialog, pointer, placeholder and white textures
 * that widgets look up by name, and a full UnloadGraphicsContent clears them. Each Update runs the
 * controllers before the camera and the components. Each Draw clears to the map's background,
 * draws the components, then draws the pointer on top.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Nuclex.Fonts;
using Point = Microsoft.Xna.Framework.Point;
using xGameConsoleXNA;
using Zider.Properties;
using System.IO;
using Zider.Classes;
using Zider.Collections;
using Zider.Components;
using Axiom.Controllers;
using System.Reflection;
#endregion

#pragma warning disable 0169, 0649

namespace Zider
{
    public class ZiderGame : Game
    {
        /// <summary>
        /// Handlers receive the new map first, then the one it replaced.
        /// </summary>
        public delegate void MapChangeEventHandler( object sender, Map value, Map oldvalue );

        internal GraphicsDeviceManager graphics;
        internal ContentManager content;

        /// <summary>
        /// Initialize sets this directly without raising MapChanged; later swaps made through
        /// CurrentMap raise it.
        /// </summary>
        protected internal Map map;
        /// <summary>
        /// Screen position of the pointer. Draw subtracts pointerHotSpot so the hot spot, not the
        /// texture's corner, lands here. For example, position (100,80) with hot spot (4,2) draws
        /// the texture at (96,78).
        /// </summary>
        protected internal Vector2 pointerPosition;
        protected internal Vector2 pointerHotSpot;
        /// <summary>
        /// GUI textures by name. LoadGraphicsContent fills them and a full unload empties them, so
        /// lookups succeed only while graphics content is loaded.
        /// </summary>
        protected internal TextureDictionary guiTextures = new TextureDictionary();
        /// <summary>
        /// Keys under which LoadGraphicsContent stores the dialog and pointer textures in
        /// guiTextures.
        /// </summary>
        protected internal string dialogTexture = "Dialog";
        protected internal string fontTexture = "Simple";
        protected internal string pointerName = "StdPointer";
        protected internal string gameTitle = string.Empty;
        protected internal Texture2D pointerTexture;
        protected internal SpriteBatch sb;
        protected internal BitmapFont font;
        protected internal ButtonState pointerState = ButtonState.Released;
        protected internal Camera cam;

        internal CameraDictionary cameras = new CameraDictionary();
        internal string fileName = string.Empty;

        internal ControllerManager controllerManager;

        protected internal GUIRenderer gui;
        protected internal InputManager inputManager;

        internal ConsoleComponent console;

        internal string gameDescription;

        private event MapChangeEventHandler mapChanged = null;
        /// <summary>
        /// Occurs when a map changes.
        /// </summary>
        public event MapChangeEventHandler MapChanged
        {
            add
            {
                mapChanged += value;
            }
            remove
            {
                mapChanged -= value;
            }
        }

        public void RaiseMapChanged( object sender, Map value, Map oldvalue )
        {
            // Raising is skipped when no handler is attached, because invoking a null delegate
            // would throw.
            if ( mapChanged != null )
                mapChanged( sender, value, oldvalue );
        }

        /// <summary>
        /// Gets or sets the game description.
        /// </summary>
        /// <value>The game description.</value>
        public string GameDescription
        {
            get
            {
                return gameDescription;
            }
            set
            {
                gameDescription = value;
            }
        }

        public ConsoleComponent Console
        {
            get
            {
                return console;
            }
        }

        public GUIRenderer GUI
        {
            get
            {
                return gui;
            }
        }

        public ControllerManager ControllerManager
        {
            get
            {
                return controllerManager;
            }
        }

        public CameraDictionary Cameras
        {
            get
            {
                return cameras;
            }
        }

        public ButtonState PointerState
        {
            get
            {
                return pointerState;
            }
            set
            {
                pointerState = value;
            }
        }

        public string GameTitle
        {
            get
            {
                return gameTitle;
            }
            set
            {
                gameTitle = value;
            }
        }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                return graphics.GraphicsDevice;
            }
        }

        public Map CurrentMap
        {
            get
            {
                return map;
            }
            set
            {
                // The old map is captured before the swap so handlers receive it. Assigning the
                // same map again still raises the event.
                Map oldValue = map;
                map = null;
                map = value;
                RaiseMapChanged(this, map, oldValue);
                oldValue = null;
            }
        }

        public Texture2D PointerTexture
        {
            get
            {
                return pointerTexture;
            }
            set
            {
                pointerTexture = value;
            }
        }

        public string PointerName
        {
            get
            {
                return pointerName;
            }
            set
            {
                pointerName = value;
            }
        }

        public Vector2 PointerHotSpot
        {
            get
            {
                return pointerHotSpot;
            }
            set
            {
                pointerHotSpot = value;
            }
        }

        public Vector2 PointerPosition
        {
            get
            {
                return pointerPosition;
            }
            set
            {
                pointerPosition = value;
            }
        }

        public float PointerPositionX
        {
            get
            {
                return pointerPosition.X;
            }
            set
            {
                // Writes one coordinate and leaves the other unchanged. This works because
                // pointerPosition is a field, so its X and Y can be assigned in place.
                pointerPosition.X = value;
            }
        }

        public float PointerPositionY
        {
            get
            {
                return pointerPosition.Y;
            }
            set
            {
                pointerPosition.Y = value;
            }
        }

        public ZiderGame()
        {
            graphics = new GraphicsDeviceManager(this);
            // The content manager is built over the game's services; the fonts load through it in
            // Initialize and LoadGraphicsContent.
            content = new ContentManager(Services);
        }

        protected override void Initialize()
        {
            controllerManager = new ControllerManager(this);
            Zider.Properties.Settings settings = Zider.Properties.Settings.Default;
            // The starting hot spot comes from the application settings; PointerHotSpot can
            // replace it later.
            pointerHotSpot = new Vector2(settings.DefaultPointerHotspotX, settings.DefaultPointerHotspotY);

            // A blank map exists before any file is loaded, so Draw and the map renderer have a
            // map to read.
            map = new Map(this);
            map.Initilize();
            sb = new SpriteBatch(graphics.GraphicsDevice);
            cam = new Camera();
            // The camera takes the device's starting viewport; Update copies it back to the device
            // whenever the camera flags a change.
            cam.Viewport = GraphicsDevice.Viewport;
            cam.ProjectionType = Projection.Orthographic;
            // Vector3.Backward is (0, 0, 1), so X and Y start at zero and the map renderer's
            // scroll offset starts at nothing.
            cam.Position = Vector3.Backward;

            font = content.Load<BitmapFont>(Resources.DefaultFont);

            // The command-line arguments become an absolute path, which the GameLoader component
            // then loads. With no arguments the name is empty, and the loader loads no game file.
            fileName = GetArgs();
            Components.Add(new Zider.Components.GameLoader(this, fileName));

            base.Initialize();
        }

        public BitmapFont DefaultFont
        {
            get
            {
                return font;
            }
        }

        /// <summary>
        /// Gets a texture from the gameplay graphical texture collection.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="tex"></param>
        /// <returns></returns>
        public bool GetGameTexture(string Name, out Texture2D tex)
        {
            // Looks in the current map's textures, not guiTextures; on a miss the out value is
            // null.
            if (CurrentMap.Textures.ContainsKey(Name))
            {
                tex = CurrentMap.Textures[Name].Texture;
                return true;
            }
            tex = null;
            return false;
        }

        /// <summary>
        /// Gets a texture from the GUI graphical texture collection.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="tex"></param>
        /// <returns></returns>
        public bool GetGUITexture(string Name, out Texture2D tex)
        {
            // The same lookup, against the GUI texture set.
            if (guiTextures.ContainsKey(Name))
            {
                tex = guiTextures[Name].Texture;
                return true;
            }
            tex = null;
            return false;
        }

        private string GetArgs()
        {
            string[] args = Environment.GetCommandLineArgs();
            // Every argument after the executable name is joined back together with spaces. This
            // restores a path that contains spaces even when the shell split it. For example, "my"
            // and "game.zg" become "my game.zg", resolved against the current directory. With no
            // argument there is no game file, and the name stays empty.
            if (args.Length < 2) return string.Empty;
            return Path.GetFullPath(string.Join(" ", args, 1, args.Length - 1));
        }

        protected override void LoadGraphicsContent(bool loadAllContent)
        {
            // Only a full load builds these textures; with loadAllContent false the method does
            // nothing.
            if (loadAllContent)
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                string res = "Zider.Resources.Dialog.png";
                Texture2D tex;
                // The dialog texture always comes from the embedded resource, and the using block
                // disposes the stream once the texture is built.
                using (Stream s = myAssembly.GetManifestResourceStream(res)) tex = Texture2D.FromFile(GraphicsDevice, s);
                guiTextures.Add(dialogTexture, new TextureInfo(tex));

                Zider.Properties.Settings settings = Zider.Properties.Settings.Default;

                // A configured pointer file is resolved against the current directory and stored
                // with its path; with no setting, the embedded hand pointer is used.
                if(settings.StandardMousePointer != null && settings.StandardMousePointer != string.Empty)
                {
                    res = Path.Combine(Environment.CurrentDirectory, settings.StandardMousePointer);
                    res = Path.GetFullPath(res);
                    tex = Texture2D.FromFile(GraphicsDevice, res);
                    guiTextures.Add(pointerName, new TextureInfo(tex, res));
                }
                else
                {
                    res = "Zider.Resources.HandPointer.png";
                    using (Stream s = myAssembly.GetManifestResourceStream(res)) tex = Texture2D.FromFile(GraphicsDevice, s);
                    guiTextures.Add(pointerName, new TextureInfo(tex));
                }
                
                // tex still holds the pointer texture here, just before it is reused for the
                // placeholder.
                pointerTexture = tex;

                // The placeholder follows the same rule as the pointer: a configured file if there
                // is one, otherwise the embedded image.
                if(settings.DefaultNoTexture != null && settings.DefaultNoTexture != string.Empty)
                {
                    res = Path.Combine(Environment.CurrentDirectory, settings.DefaultNoTexture);
                    res = Path.GetFullPath(res);
                    tex = Texture2D.FromFile(GraphicsDevice, res);
                    guiTextures.Add(Resources.NoTexture, new TextureInfo(tex, res));
                }
                else
                {
                    res = "Zider.Resources.NoTexture.png";
                    using (Stream s = myAssembly.GetManifestResourceStream(res)) tex = Texture2D.FromFile(GraphicsDevice, s);
                    guiTextures.Add(Resources.NoTexture, new TextureInfo(tex));
                }

                // A 4 by 4 Color texture takes 4 bytes per pixel, so 64 bytes in all. Setting
                // every byte to 255 makes each pixel opaque white.
                Texture2D whiteTex = new Texture2D(GraphicsDevice, 4, 4, 1, ResourceUsage.Dynamic, SurfaceFormat.Color, ResourceManagementMode.Manual);
                byte[] whiteBytes = new byte[64];
                for (int i = 0; i <= whiteBytes.Length - 1; i++ )
                {
                    whiteBytes[i] = byte.MaxValue;
                }
                whiteTex.SetData(whiteBytes);

                guiTextures.Add(Resources.WhiteTexture, new TextureInfo(whiteTex));

                // A full unload releases the fonts with the content manager, so they are loaded
                // again here; the console's font once the console exists.
                font = content.Load<BitmapFont>(Resources.DefaultFont);
                if (console != null) console.Font = content.Load<BitmapFont>(Resources.ConsoleFont);
            }
        }

        protected override void UnloadGraphicsContent(bool unloadAllContent)
        {
            if(unloadAllContent)
            {
                // A full unload disposes the current map and empties guiTextures and the GUI, so
                // the next full load adds its keys into empty collections.
                CurrentMap.Dispose();
                guiTextures.Clear();
                gui.Clear();
                content.Unload();
            }
        }

        protected override void Update(GameTime gameTime)
        {
            // Controllers run first, so the values they drive are in place before the camera
            // update and the components' own Update.
            controllerManager.Update(gameTime);

            // The camera recomputes only when it flags that it needs to.
            if (cam.NeedsUpdate) cam.Update();
            if (cam.ViewportChanged)
            {
                GraphicsDevice.Viewport = cam.Viewport;
                // Clearing the flag after the copy stops the viewport from being set again on
                // every frame.
                cam.ViewportChanged = false;
            }

            base.Update(gameTime);
        }

        protected override void Draw( GameTime gameTime )
        {
            // The background color is read from the current map, so map must be set before the
            // first Draw.
            graphics.GraphicsDevice.Clear( map.BackgroundColor );

            base.Draw( gameTime );

            sb.Begin();
            // The pointer is drawn after base.Draw, so it sits above everything the components
            // drew.
            sb.Draw( pointerTexture, pointerPosition - pointerHotSpot, Color.White );
            sb.End();
           
        }
    }
}
