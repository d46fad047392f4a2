using System;

using Microsoft.Xna.Framework.Graphics;

using Zider.Collections;

namespace Zider
{
    /// <summary>
    /// Represents a rectangular, non-rotated area of blocks.
    /// </summary>
    /// <remarks>
    /// The origin (0,0) of the map is at it's upper left corner.
    /// </remarks>
    public class Map : IDisposable
    {
        #region Fielda
        /// <summary>
        /// Block sizes are floats so that world-space sizes can be computed directly, as MapWidth *
        /// BlockWidth in the grid command.
        /// </summary>
        protected internal float blockWidth = 16;
        protected internal float blockHeight = 16;
        protected internal int mapWidth = 20;
        protected internal int mapHeight = 10;
        internal string mapTitle = string.Empty;
        protected internal bool needsToBeInit = true;
        
        protected internal Block[,] blocks;
        internal ZiderGame game;
        protected internal Color backgroundColor = Color.CornflowerBlue;
        protected internal TextureDictionary textures = new TextureDictionary();
        internal string mapFile;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the textures used by the map.
        /// </summary>
        public TextureDictionary Textures
        {
            get { return textures; }
        }
        /// <summary>
        /// Gets the filename of the map.
        /// This is updated when the map is saved and loaded.
        /// </summary>
        public string MapFile { get { return mapFile; } }
        #endregion

        #region Methods
        public Map()
        {
            // Every value set here comes from the application settings, so the field initializers
            // above only take effect when the other constructor is used.
            Zider.Properties.Settings s = Zider.Properties.Settings.Default;
            this.backgroundColor = new Color(s.DefaultBackgroundColorR,
                                             s.DefaultBackgroundColorG,
                                             s.DefaultBackgroundColorB);
            this.blockWidth = s.DefaultBlockWidth;
            this.blockHeight = s.DefaultBlockHeight;
            this.mapWidth = s.DefaultMapWidth;
            this.mapHeight = s.DefaultMapHeight;
        }
        /// <summary>
        /// Gets or sets the background color of the area when drawn.
        /// </summary>
        /// <remarks>
        /// This should only be used if the MapRenderer is not set to fill
        /// the whole screen.
        /// </remarks>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }
        /// <summary>
        /// gets wherher this map need to be initilized
        /// </summary>
        public bool NeedsToBeInitilized
        {
            get { return needsToBeInit; }
        }

        public string MapTitle
        {
            get { return mapTitle; }
            set { mapTitle = value; }
        }
        /// <summary>
        /// Gets the width of a single block.
        /// </summary>
        public float BlockWidth
        {
            get { return blockWidth; }
        }
        /// <summary>
        /// Gets the height of a single block.
        /// </summary>
        public float BlockHeight
        {
            get { return blockHeight; }
        }
        /// <summary>
        /// Gets or sets the width of the map in blocks.
        /// </summary>
        public int MapWidth
        {
            get { return mapWidth; }
            set
            {
                mapWidth = value;
                // Changing a dimension does not reallocate blocks; the flag tells the owner that
                // Initilize must run before the array matches the new size.
                needsToBeInit = true;
            }
        }
        /// <summary>
        /// Gets or sets the height of the map in blocks.
        /// </summary>
        public int MapHeight
        {
            get { return mapHeight; }
            set
            {
                mapHeight = value;
                needsToBeInit = true;
            }
        }
        /// <summary>
        /// Constructs a new instance of Map.
        /// </summary>
        /// <param name="game">An instance of ZiderGame.</param>
        public Map(ZiderGame game)
        {
            // Initilize runs before game is assigned, so it must not depend on game; the array
            // takes the field defaults, for example 20 by 10 blocks.
            this.Initilize();
            this.game = game;
        }
        /// <summary>
        /// Initilizes the map.
        /// </summary>
        public void Initilize()
        {
            // Allocates a fresh array, so every existing block is discarded and all cells start as
            // null. This does not clear needsToBeInit.
            blocks = new Block[mapWidth, mapHeight];
        }
        /// <summary>
        /// Gets the block at the given location.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <returns>A <see cref="Block"/> instance, or 
        /// null if none was found at the location.</returns>
        public Block GetBlock(int x, int y)
        {
            // Unlike SetBlock, this does no bounds check, so coordinates outside 0..MapWidth-1 or
            // 0..MapHeight-1 throw IndexOutOfRangeException.
            return blocks[x, y];
        }
        /// <summary>
        /// Sets the block at the given location.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="value">The new block instance.</param>
        public void SetBlock(int x, int y, Block value)
        {
            // Out-of-range writes are silently ignored rather than thrown.
            if (x < 0 || x > mapWidth - 1) return;
            if (y < 0 || y > mapHeight - 1) return;

            blocks[x, y] = value;
            // Blocks without a texture source are wired to the game's texture lookup, which
            // requires game to be set.
            if (value != null && value.GetTexture == null)
                value.GetTexture = new GetTexture(game.GetGameTexture);

        }

        public void Resize(int w, int h)
        {
            // Only sizes of at least one block are accepted; as with the setters, the blocks array
            // is left as it is until Initilize runs.
            if (w < 1) throw new ArgumentOutOfRangeException("w");
            if (h < 1) throw new ArgumentOutOfRangeException("h");
            mapWidth = w;
            mapHeight = h;
            needsToBeInit = true;
        }

        public void Dispose()
        {
            // Textures are disposed before the dictionary is dropped, so the map must not be used
            // after Dispose.
            foreach (TextureInfo info in textures.Values)
                info.Texture.Dispose();
            this.textures.Clear();
            this.textures = null;
            blocks = null;
        }
        #endregion
    }
}
