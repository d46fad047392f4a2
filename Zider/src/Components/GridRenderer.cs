/*
 * Draws a flat grid of lines or points in the z = 0 plane, spanning 0 to GridWidth in X and 0 to
 * GridHeight in Y. Initialize creates the device resources, takes the game's cam as the shared
 * camera and builds the vertex buffer, so it must run before Update or Draw. Setters that change
 * vertices only raise needsInit; Update then rebuilds the buffer once before the next Draw and
 * refreshes the camera's matrices if they are dirty. Draw renders the buffer through a BasicEffect
 * with that camera's matrices.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zider.Components
{
    public class GridRenderer : DrawableGameComponent
    {
        protected internal ZiderGame game;

        private string camera = null;
        public string Camera { get { return camera; } set { camera = value; } }
        /// <summary>
        /// Cell sizes must be positive, since InitGrid's loops step by them until they pass the
        /// grid size.
        /// </summary>
        protected internal float cellWidth = 16.0f, cellHeight = 16.0f, gridWidth = 800.0f, gridHeight = 600.0f;
        public enum GridType { Points, Lines };
        protected internal GridType gridStyle = GridType.Lines;
        private Vector3 offset = Vector3.Zero;
        private Color color = Color.Blue;
        /// <summary>
        /// Set by the setters that change vertices, cleared by InitGrid and checked in Update.
        /// </summary>
        private bool needsInit = true;
        private int vertCount = 0;
        private float pointSize = 4.0f;
        private VertexDeclaration decl;
        private VertexBuffer vb;
        private BasicEffect fx;
        /// <summary>
        /// This is the same object as game.cam, so updating it here also updates it for every other
        /// user.
        /// </summary>
        private Camera gridCamera;

        public GridRenderer(ZiderGame game) : base(game)
        {
            this.game = game;
        }

        /// <summary>
        /// cw and ch set the cell size, not the grid size; the grid stays 800 by 600 unless
        /// changed.
        /// </summary>
        public GridRenderer(ZiderGame game, float cw, float ch) : base(game)
        {
            this.game = game;
            cellWidth = cw;
            cellHeight = ch;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Each is made only if missing, so calling Initialize again reuses them.
            if (decl == null)
                decl = new VertexDeclaration(GraphicsDevice, VertexPositionColor.VertexElements);
            if (fx == null)
                fx = new BasicEffect(GraphicsDevice, null);
            gridCamera = game.cam;

            InitGrid();
        }

        public override void Update(GameTime gameTime)
        {
            // The camera is shared, so whichever component updates first clears its flag for the
            // rest.
            if (gridCamera.NeedsUpdate) gridCamera.Update();
            if (needsInit) {
                // Rebuilding here rather than in each setter means several changes in one frame
                // cost one rebuild.
                InitGrid();
            }
            base.Update(gameTime);
        }

        private void InitGrid()
        {
            int count = 0;
            if (gridStyle == GridType.Points) 
            {
                // Points: one per grid crossing plus one spare. For 800 by 600 with 16-unit cells,
                // (int)51 times (int)38.5 is 51 times 38, and adding 1 gives 1939.
                count = (int)((gridWidth / cellWidth) + 1);
                count *= (int)((gridHeight / cellHeight) + 1);
                count++;
            }
            else
            {
                // Lines: two vertices per line, with 4 added for the end line on each axis. For
                // 800 by 600 with 16-unit cells this gives 100 + 75 + 4 = 179 slots, while the
                // loops below write 38 + 51 lines, or 178 vertices.
                count = (int)((gridWidth / cellWidth) * 2);
                count += (int)((gridHeight / cellHeight) * 2);
                count += 4;
            }

            VertexPositionColor[] verts = new VertexPositionColor[count];
            // The old buffer is disposed before its replacement is made, so its device memory is
            // released.
            if (vb != null) { vb.Dispose(); vb = null; }
            vb = new VertexBuffer(GraphicsDevice, verts.Length * VertexPositionColor.SizeInBytes, ResourceUsage.None, ResourceManagementMode.Automatic);

            int pos = 0;
            switch (gridStyle)
            {
                case GridType.Lines:
                    // Horizontal lines come first, each from x = 0 to gridWidth, then vertical
                    // ones from y = 0 to gridHeight.
                    for (float y = 0.0f; y <= gridHeight; y += cellHeight)
                    {
                        verts[pos] = new VertexPositionColor(new Vector3(0.0f, y, 0.0f), color);
                        verts[pos + 1] = new VertexPositionColor(new Vector3(gridWidth, y, 0.0f), color);
                        pos += 2;
                    }
                    for (float x = 0.0f; x <= gridWidth; x += cellWidth)
                    {
                        verts[pos] = new VertexPositionColor(new Vector3(x, 0.0f, 0.0f), color);
                        verts[pos + 1] = new VertexPositionColor(new Vector3(x, gridHeight, 0.0f), color);
                        pos += 2;
                    }
                    break;
                case GridType.Points:
                    // Row by row, one vertex at each crossing.
                    for (float y = 0.0f; y <= gridHeight; y += cellHeight)
                        for (float x = 0.0f; x <= gridWidth; x += cellWidth)
                        {
                            verts[pos] = new VertexPositionColor(new Vector3(x, y, 0.0f), color);
                            pos++;
                        }
                    break;
            }

            vb.SetData(verts);
            // Counts every slot, spare ones included, and Draw uses this count.
            vertCount = verts.Length;
            needsInit = false;
        }

        public float PointSize
        {
            get { return pointSize; }
            set { pointSize = value; }
        }

        public Vector3 Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public Color GridColor
        {
            get { return color; }
            // The colour is part of the vertices, so they are rebuilt.
            set { color = value; needsInit = true; }
        }

        public GridType GridStyle
        {
            get { return gridStyle; }
            set {
                // An unchanged style returns early and skips the rebuild; the other setters always
                // rebuild.
                if (gridStyle == value) return;
                gridStyle = value;
                needsInit = true;
            }
        }

        public float CellWidth
        {
            get { return cellWidth; }
            set {
                cellWidth = value;
                needsInit = true;
            }
        }

        public float CellHeight
        {
            get { return cellHeight; }
            set {
                cellHeight = value;
                needsInit = true;
            }
        }

        public float GridWidth
        {
            get { return gridWidth; }
            set
            {
                gridWidth = value;
                needsInit = true;
            }
        }

        public float GridHeight
        {
            get { return gridHeight; }
            set {
                gridHeight = value;
                needsInit = true;
            }
        }

        public void SetGridSize(float w, float h)
        {
            gridWidth = w;
            gridHeight = h;
            needsInit = true;
        }

        public void SetCellSize(float w, float h)
        {
            cellWidth = w;
            cellHeight = h;
            needsInit = true;
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = GraphicsDevice;
            device.VertexDeclaration = decl;
            device.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            fx.View = gridCamera.ViewMatrix;
            fx.Projection = gridCamera.ProjectionMatrix;
            // Shifts the grid by the negative camera position: with the camera at (0, 0, 100), the
            // grid is drawn at z = -100.
            Matrix voffset = Matrix.CreateTranslation(-game.cam.Position);
            fx.World = voffset;
            fx.VertexColorEnabled = true;
            fx.TextureEnabled = false;

            fx.Begin();
            foreach (EffectPass pass in fx.CurrentTechnique.Passes)
            {
                pass.Begin();
                switch (gridStyle)
                {
                    case GridType.Lines:
                        // A line list takes two vertices per line; integer division drops an odd
                        // spare, so 179 vertices draw 89 lines.
                        device.DrawPrimitives(PrimitiveType.LineList, 0, vertCount/2); break;
                    case GridType.Points:
                        // Point size is a device render state, so it is set on each draw.
                        device.RenderState.PointSize = pointSize;
                        device.DrawPrimitives(PrimitiveType.PointList, 0, vertCount); break;
                }
                pass.End();
            }
            fx.End();

            base.Draw(gameTime);
        }
    }
}
