// Stand-in for the XNA Framework 1.0 game loop: Game, its components and services. It is
// headless: frames run at a fixed 60 a second, input comes from standard input (StandIn.cs),
// and nothing is rasterized.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    /// <summary>A snapshot of the timing values of one frame.</summary>
    public class GameTime
    {
        private TimeSpan elapsedGameTime;

        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            this.elapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get { return elapsedGameTime; } }
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    public interface IUpdateable
    {
        bool Enabled { get; }
        int UpdateOrder { get; }
        void Update(GameTime gameTime);
    }

    public interface IDrawable
    {
        bool Visible { get; }
        int DrawOrder { get; }
        void Draw(GameTime gameTime);
    }

    public class GameComponentCollectionEventArgs : EventArgs
    {
        private IGameComponent component;
        public GameComponentCollectionEventArgs(IGameComponent gameComponent) { component = gameComponent; }
        public IGameComponent GameComponent { get { return component; } }
    }

    /// <summary>The game's components; raises ComponentAdded and ComponentRemoved.</summary>
    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        public event EventHandler<GameComponentCollectionEventArgs> ComponentAdded;
        public event EventHandler<GameComponentCollectionEventArgs> ComponentRemoved;

        protected override void InsertItem(int index, IGameComponent item)
        {
            base.InsertItem(index, item);
            if (ComponentAdded != null) ComponentAdded(this, new GameComponentCollectionEventArgs(item));
        }

        protected override void RemoveItem(int index)
        {
            IGameComponent item = this[index];
            base.RemoveItem(index);
            if (ComponentRemoved != null) ComponentRemoved(this, new GameComponentCollectionEventArgs(item));
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveItem(Count - 1);
        }
    }

    /// <summary>A service container; the graphics device manager registers itself here.</summary>
    public class GameServiceContainer : IServiceProvider
    {
        private Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider) { services.Add(type, provider); }
        public object GetService(Type type)
        {
            object o;
            return services.TryGetValue(type, out o) ? o : null;
        }
    }

    /// <summary>The game window: only its title is kept, since no window opens.</summary>
    public class GameWindow
    {
        private string title = string.Empty;
        public string Title { get { return title; } set { title = value ?? string.Empty; } }
    }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    /// <summary>Creates the graphics device when the game runs and serves it to components.</summary>
    public class GraphicsDeviceManager : IGraphicsDeviceService, IDisposable
    {
        private Game game;
        private GraphicsDevice device;
        private bool isFullScreen;

        public GraphicsDeviceManager(Game game)
        {
            if (game == null) throw new ArgumentNullException("game");
            this.game = game;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
            game.graphicsManager = this;
        }

        public GraphicsDevice GraphicsDevice { get { return device; } }
        public bool IsFullScreen { get { return isFullScreen; } }

        public void ToggleFullScreen() { isFullScreen = !isFullScreen; }

        internal void CreateDevice()
        {
            if (device == null) device = new GraphicsDevice();
        }

        public void Dispose()
        {
            if (device != null) device.Dispose();
            device = null;
        }
    }

    /// <summary>A component that is updated each frame.</summary>
    public class GameComponent : IGameComponent, IUpdateable
    {
        private Game game;

        public GameComponent(Game game) { this.game = game; }

        public Game Game { get { return game; } }
        public bool Enabled { get { return true; } }
        public int UpdateOrder { get { return 0; } }

        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    /// <summary>A component that is also drawn each frame.</summary>
    public class DrawableGameComponent : GameComponent, IDrawable
    {
        private bool visible = true;
        private int drawOrder;

        public DrawableGameComponent(Game game) : base(game) { }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService service = (IGraphicsDeviceService)Game.Services.GetService(typeof(IGraphicsDeviceService));
                if (service == null) throw new InvalidOperationException("No graphics device service.");
                return service.GraphicsDevice;
            }
        }

        public bool Visible { get { return visible; } set { visible = value; } }
        public int DrawOrder { get { return drawOrder; } set { drawOrder = value; } }

        public virtual void Draw(GameTime gameTime) { }
    }

    /// <summary>
    /// The game host. Run creates the device, initializes the game and its components, then
    /// runs fixed 1/60 s frames (input, Update, Draw) until Exit or the end of standard input.
    /// </summary>
    public class Game : IDisposable
    {
        private static readonly TimeSpan frameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        private GameComponentCollection components = new GameComponentCollection();
        private GameServiceContainer services = new GameServiceContainer();
        private GameWindow window = new GameWindow();
        private List<IGameComponent> notYetInitialized = new List<IGameComponent>();
        private bool initialized;
        private bool exitRequested;
        internal GraphicsDeviceManager graphicsManager;

        public Game()
        {
            components.ComponentAdded += new EventHandler<GameComponentCollectionEventArgs>(ComponentAdded);
            components.ComponentRemoved += new EventHandler<GameComponentCollectionEventArgs>(ComponentRemoved);
        }

        public GameComponentCollection Components { get { return components; } }
        public GameServiceContainer Services { get { return services; } }
        public GameWindow Window { get { return window; } }

        private void ComponentAdded(object sender, GameComponentCollectionEventArgs e)
        {
            if (initialized) e.GameComponent.Initialize();
            else notYetInitialized.Add(e.GameComponent);
        }

        private void ComponentRemoved(object sender, GameComponentCollectionEventArgs e)
        {
            if (!initialized) notYetInitialized.Remove(e.GameComponent);
        }

        public void Run()
        {
            if (graphicsManager != null) graphicsManager.CreateDevice();
            Initialize();

            TimeSpan total = TimeSpan.Zero;
            Stopwatch clock = Stopwatch.StartNew();
            long frame = 0;
            while (!exitRequested)
            {
                // The window can close only once a frame has run, as a real window's would.
                if (!StandIn.NextFrame(this) && frame > 0) break;
                total += frameTime;
                GameTime gameTime = new GameTime(total, frameTime, total, frameTime);
                Update(gameTime);
                StandIn.BeginDraw();
                Draw(gameTime);
                frame++;
                // Frames are paced at 60 a second.
                TimeSpan wait = TimeSpan.FromTicks(frameTime.Ticks * frame) - clock.Elapsed;
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);
            }
            UnloadGraphicsContent(true);
        }

        public void Exit() { exitRequested = true; }

        protected virtual void Initialize()
        {
            while (notYetInitialized.Count > 0)
            {
                IGameComponent c = notYetInitialized[0];
                notYetInitialized.RemoveAt(0);
                c.Initialize();
            }
            initialized = true;
            LoadGraphicsContent(true);
        }

        protected virtual void LoadGraphicsContent(bool loadAllContent) { }
        protected virtual void UnloadGraphicsContent(bool unloadAllContent) { }

        // Each walks a copy of the list taken at the start, so a component may change the
        // collection during its own Update. OrderBy is stable: components of equal order keep
        // the order they were added in.
        protected virtual void Update(GameTime gameTime)
        {
            foreach (IUpdateable u in components.OfType<IUpdateable>().OrderBy(u => u.UpdateOrder).ToArray())
                if (u.Enabled) u.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IDrawable d in components.OfType<IDrawable>().OrderBy(d => d.DrawOrder).ToArray())
                if (d.Visible) d.Draw(gameTime);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && graphicsManager != null) graphicsManager.Dispose();
        }
    }
}
