/*
 * Hosts the editor as an XNA Game. It owns the texture dictionaries, map, camera, font, pointer
 * and GUI renderer, which the components reach through their Editor reference. Initialize builds
 * these, adds the GUI renderer and a map loader to Components, and creates the camera before
 * calling base.Initialize, so component initialization can read it. LoadGraphicsContent loads GUI
 * textures from embedded resources and builds the desktop widget. Update keeps the graphics
 * viewport in step with the camera, and Draw clears the screen, lets the components draw, then
 * draws the pointer on top.
 */
using System;
using Axiom.Controllers;
using BasicEditor.Collections;
using BasicEditor.Components;
using BasicEditor.Interfaces;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BasicEditor.Classes;
using xFrippery;
using BasicEditor.Classes.Widgets;
using Microsoft.Xna.Framework.Audio;

namespace BasicEditor
{
    public class Editor : Microsoft.Xna.Framework.Game
    {
        //Game Variables
        protected internal BasicEditor.Collections.TextureDictionary gameTextures = new BasicEditor.Collections.TextureDictionary();
        /// <summary>
        /// Texture dictionaries keyed by name: gameTextures supplies block textures to BlockEditor,
        /// and guiTextures supplies widget textures and holds the white, dialog, pointer and font
        /// textures under the names in the fields below.
        /// </summary>
        protected internal BasicEditor.Collections.TextureDictionary guiTextures = new BasicEditor.Collections.TextureDictionary();
        protected internal string dialogTexture = "Dialog";
        protected internal string fontTexture = "Simple";
        protected internal string pointerName = "StdPointer";
        protected internal string whiteTexture = "White";
        protected internal string gameTitle = string.Empty;
        protected internal ButtonState pointerState = ButtonState.Released;

        internal GraphicsDeviceManager graphics;
        internal ContentManager content;

        protected internal Map map;
        protected internal Vector2 pointerPosition;
        /// <summary>
        /// Subtracted from pointerPosition when drawing, so this point of the pointer image sits on
        /// the mouse position.
        /// </summary>
        protected internal Vector2 pointerHotSpot;
        protected internal Texture2D pointerTexture;

        protected internal SpriteBatch sb;

        protected internal XNAFont font;

        protected internal Camera cam;

        private ControllerManager controllerManager;

        private CameraDictionary cameras = new BasicEditor.Collections.CameraDictionary();

        protected internal BasicEditor.Components.GUIRenderer gui;
        protected internal xFrippery.xFrippery guiInputHandler;
        
        public ControllerManager ControllerManager
        {
            get { return controllerManager; }
        }
        public CameraDictionary Cameras
        {
            get { return cameras; }
           
        }
        public ButtonState PointerState
        {
            get { return pointerState; }
            set { pointerState = value; }
        }
        public string GameTitle
        {
            get { return gameTitle; }
            set { gameTitle = value; }
        }
        public GraphicsDevice GraphicsDevice
        {
            get { return graphics.GraphicsDevice; }
          
        }
        public Map CurrentMap
        {
            get { return map; }
           
        }
        public Texture2D PointerTexture
        {
            get { return pointerTexture; }
            set { pointerTexture = value; }
        }
        public string PointerName
        {
            get { return pointerName; }
            set { pointerName = value; }
        }
        public Vector2 PointerHotSpot
        {
            get { return pointerHotSpot; }
            set { pointerHotSpot = value; }
        }
        public Vector2 PointerPosition
        {
            get { return pointerPosition; }
            set { pointerPosition = value; }
        }
        public float PointerPositionX
        {
            get { return pointerPosition.X; }
            set { pointerPosition.X = value; }
        }
        public float PointerPositionY
        {
            get { return pointerPosition.Y; }
            set { pointerPosition.Y = value; }
        }
        
        public Editor()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
        }
        protected override void Initialize()
        {
            controllerManager = new ControllerManager(this);
            guiInputHandler = new xFrippery.xFrippery();
            map = new Map();
            map.Initilize();
            sb = new SpriteBatch( graphics.GraphicsDevice );

            gui = new BasicEditor.Components.GUIRenderer(this);
            Components.Add(gui);

            // A 4x4 texture with every byte set to 255, so each channel is at full value and the
            // texture is opaque white; it is stored under whiteTexture.
            Texture2D tex = new Texture2D(GraphicsDevice, 4, 4, 1, ResourceUsage.Dynamic, SurfaceFormat.Color, ResourceManagementMode.Manual);
            byte[] data = new byte[4 * 4 * 4];

            for (int i = 0; i <= data.Length - 1; i++)
            {
                data[i] = 255;
            }

            tex.SetData<byte>(data);
            guiTextures.Add(whiteTexture, tex);

            // GetArgs passes the command line, minus the program path, to the map loader.
            MapLoader loader = new MapLoader(this, GetArgs());
            loader.FadeOut = false;
            Components.Add(loader);
            
            try
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                string resourceName = "BasicEditor.Resources.Simple.DDS.xml";
                // The font description is read from an embedded resource; its texture is attached
                // later, in LoadGraphicsContent.
                font = XNAFont.LoadFont(graphics.GraphicsDevice, asm.GetManifestResourceStream(resourceName), string.Empty);
            }
            catch (Exception ex)
            {
                // A failure to load the font is written to the debug output, then the process ends
                // with Helpers.EXITCODE_BadDefaultFont, and Initialize returns before the camera
                // and components are set up.
                System.Diagnostics.Debug.Print(ex.ToString());
                Exit();
                System.Environment.Exit(Helpers.EXITCODE_BadDefaultFont);
                return;
            }

            cam = new Camera();
            cam.Viewport = GraphicsDevice.Viewport;
            cam.ProjectionType = Projection.Orthographic;
            cam.Position = Vector3.Backward;
            // Game.Initialize initializes the components added above, and it runs after cam
            // exists.
            base.Initialize();
        }
        private void LoadDesktopGUI()
        {
            ButtonTexturesWidget btw = Helpers.CreateWidget<ButtonTexturesWidget>("BasicEditor.Resources.ButtonTexturesWidget.xml", "root");
            gui.Desktop.Add("ButtonTextures", btw);
            btw.Width = 128;
            btw.Height = 64;
            // Anchors the widget to the top right with a 4-pixel margin; for an 800-pixel
            // viewport, Left = 800 - (128 + 4) = 668.
            btw.Left = cam.Viewport.Width - (btw.Width + 4);
            btw.Top = 4;
        }
        private string GetArgs()
        {
            string[] args = System.Environment.GetCommandLineArgs();
            // Element 0 is the program path and is skipped; with no further arguments the count is
            // 0 and the result is an empty string.
            return string.Join(" ", args, 1, args.Length-1);
        }
        protected override void LoadGraphicsContent(bool loadAllContent)
        {
            // This reads font and calls LoadDesktopGUI, which reads cam, so both must already have
            // been set by Initialize.
            if (loadAllContent)
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                string resourceName = "BasicEditor.Resources.Dialog.png";
                Texture2D guiTexture = Texture2D.FromFile(GraphicsDevice, asm.GetManifestResourceStream(resourceName));
                guiTextures.Add(dialogTexture, guiTexture);

                resourceName = "BasicEditor.Resources.StdPointer.png";
                guiTexture = Texture2D.FromFile(GraphicsDevice, asm.GetManifestResourceStream(resourceName));
                guiTextures.Add(pointerName, guiTexture);
                // The pointer texture is both stored in guiTextures and kept in pointerTexture for
                // Draw.
                pointerTexture = guiTexture;

                resourceName = "BasicEditor.Resources.Simple.DDS";
                guiTexture = Texture2D.FromFile(GraphicsDevice, asm.GetManifestResourceStream(resourceName));
                guiTextures.Add(fontTexture, guiTexture);
                font.Texture = guiTexture;

                LoadDesktopGUI();
            }
        }
        protected override void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)
            {
                // Only assets loaded through the content manager are released here.
                content.Unload();
            }
        }
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            if (cam.NeedsUpdate)
                cam.Update();

           
            // A viewport change on the camera is copied to the device once, and then the flag is
            // cleared.
            if (cam.ViewportChanged)
            {
                GraphicsDevice.Viewport = cam.Viewport;
                cam.ViewportChanged = false;
            }
            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);

            // Components draw first and the pointer draws last, so the pointer stays above
            // everything the components draw.
            base.Draw(gameTime);

            sb.Begin();

            sb.Draw(pointerTexture, pointerPosition-pointerHotSpot, Color.White);

            sb.End();
        }
    }
}
