namespace BasicEditor
{
    /// <summary>
    /// Grid of blocks indexed [x, y], with x in 0..mapWidth-1 and y in 0..mapHeight-1. The defaults
    /// give 20 by 10 blocks of 16 pixels, which is 320 by 160 pixels.
    /// </summary>
    public class Map
    {
        #region member variables
        protected internal Block[,] blocks;
        protected internal float blockWidth = 16f;
        protected internal float blockHeight = 16f;
        protected internal int mapWidth = 20;
        protected internal int mapHeight = 10;
        protected internal bool needsToBeInit = true;
        internal string mapTitle;
        #endregion

        #region properties
        /// <summary>
        /// returns true if this needs initilize
        /// </summary>
        public bool NeedsToBeInitilized
        {
            get
            {
                return needsToBeInit;
            }
        }

        public string MapTitle
        {
            get
            {
                return mapTitle;
            }

            set
            {
                mapTitle = value;
            }
        }
        
        /// <summary>
        /// gets the width, in pixels, of each block in this map.
        /// </summary>
        public float BlockWidth
        {
            get
            {
                return blockWidth;
            }
        }

        /// <summary>
        /// gets the height, in pixels, of each block in this map.
        /// </summary>
        public float BlockHeight
        {
            get
            {
                return blockHeight;
            }
        }

        /// <summary>
        /// gets the number of blocks in this map
        /// </summary>
        public int MapWidth
        {
            get
            {
                return mapWidth;
            }

            set
            {
                // Only flags the change; the array keeps its old size until Initilize runs.
                mapWidth = value;
                needsToBeInit = true;
            }
        }

        /// <summary>
        /// gets the number of blocks in this map
        /// </summary>
        public int MapHeight
        {
            get
            {
                return mapHeight;
            }

            set
            {
                mapHeight = value;
                needsToBeInit = true;
            }
        }
        #endregion

        public Map()
        {
            Initilize();
        }

        public void Initilize()
        {
            // Allocates a new array, so every existing block is lost and all cells become null.
            blocks = new Block[mapWidth, mapHeight];
            needsToBeInit = false;
        }

        /// <summary>
        /// Unlike SetBlock, an index outside the array throws IndexOutOfRangeException. Empty cells
        /// return null.
        /// </summary>
        public Block GetBlock(int x, int y)
        {
            return blocks[x, y];
        }

        /// <summary>
        /// Sets the block at the given x,y location.
        /// We do some bound checking here to make sure we don't
        /// try to add a block outside the bounds of this map.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="value"></param>
        public void SetBlock(int x, int y, Block value)
        {
            if (x < 0 || x > mapWidth - 1 || x > blocks.GetUpperBound(0))
                return;

            if (y < 0 || y > mapHeight - 1 || y > blocks.GetUpperBound(1))
                return;

            blocks[x, y] = value;
        }

        /// <summary>
        /// Like the size setters, this leaves blocks at the old size until Initilize is called.
        /// </summary>
        public void Resize(int w, int h)
        {
            mapWidth = w;
            mapHeight = h;

            needsToBeInit = true;
        }
    }
}
