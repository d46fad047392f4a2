/*
 * Draws a grid of lines or points over the viewport, using a BasicEffect and a vertex buffer of
 * position-coloured vertices. Initialize creates the vertex declaration and the effect, takes the
 * editor's camera and builds the vertices. Update refreshes the camera and rebuilds the grid while
 * needsInit is set, and the style, width and height setters set it. Draw uses the camera's view
 * and projection, shifts the grid by the negated camera position, and draws a line list or point
 * list over the vertices that were filled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace BasicEditor.Components
{
    public class GridRenderer : DrawableGameComponent
    {
        public enum GridType
        {
            Points,
            Lines
        }

        protected internal Editor editor;
        /// <summary>
        /// Cell size in pixels; InitGrid truncates it to int and divides by it, so a value below 1
        /// makes that division throw.
        /// </summary>
        protected internal float gridWidth = 16;
        protected internal float gridHeight = 16;
        protected internal GridType gridStyle = GridType.Lines;

        private Vector3 offset = new Vector3();
        private Color color = Color.Blue;

        private VertexDeclaration decl;
        private VertexBuffer vb;
        private BasicEffect fx;

        /// <summary>
        /// Set by the GridStyle, GridWidth and GridHeight setters; while it is true, Update calls
        /// InitGrid again.
        /// </summary>
        private bool needsInit = true;
        
        private int vertCount=0;
        /// <summary>
        /// Capacity in vertices of the current vertex buffer; the buffer is replaced only when a
        /// grid needs more, so it never shrinks.
        /// </summary>
        private int maxVertCount=0;

        private float pointSize=4;
 
        private string camera;
        private Camera gridCamera;

        public string Camera
        {
            get { return camera;}
            set { camera=value;}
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
            set { color = value; }
        }

        public GridType GridStyle
        {
            get { return gridStyle; }
            set { this.gridStyle = value; this.needsInit = true;}
        }
        public float GridWidth 
        { 
            get { return gridWidth; }
            set { this.gridWidth = value; this.needsInit = true;}
        }
        public float GridHeight 
        {
            get { return gridHeight; }
            set { this.gridHeight = value; this.needsInit = true;}
        }

        public GridRenderer(Game game) : base(game)
        {
            editor = (Editor)game;
        }
        public GridRenderer(Game game, float gw, float gh)
            : base(game)
        {
            editor = (Editor)game;
            gridWidth = gw;
            gridHeight = gh;
        }
        

        public override void Initialize()
        {
            base.Initialize();
                      
            decl = new VertexDeclaration(GraphicsDevice, VertexPositionColor.VertexElements);
            fx = new BasicEffect(GraphicsDevice, null);

            // The camera is read here, so the editor must have created cam before components are
            // initialized.
            gridCamera = editor.cam;
            InitGrid();
        }
        public override void Update(GameTime gameTime)
        {
            if (gridCamera.NeedsUpdate)
                gridCamera.Update();
            
            if (needsInit)
            {
                InitGrid();
            }
            base.Update(gameTime);
        }
        private void InitGrid()
        {
            // size is an upper bound on the vertices needed, computed with twice the viewport
            // extent per cell: lines need two vertices per row and two per column, and points need
            // one per row-column pair. For an 800x600 viewport and 16-pixel cells, lines give 100
            // + 75 = 175 and points give 100 * 75 = 7500, plus 4 spare; the line loops actually
            // fill 38*2 + 51*2 = 178.
            int size=GraphicsDevice.Viewport.Width*2/(int)gridWidth;
            
            if( gridStyle != GridType.Points )
            { 
                size += GraphicsDevice.Viewport.Height * 2 / (int)gridHeight;
            }
            else
            {
                size *= GraphicsDevice.Viewport.Height * 2 / (int)gridHeight;
            }

            VertexPositionColor[] verts = new VertexPositionColor[size+4];
            
            // A larger array forces the old buffer to be disposed and a new one to be sized to it;
            // a smaller array reuses the existing buffer.
            if (verts.Length > maxVertCount)
            {
                if (vb != null)
                {
                    vb.Dispose();
                    vb = null;
                }
                vb = new VertexBuffer(GraphicsDevice, verts.Length * VertexPositionColor.SizeInBytes, ResourceUsage.None, ResourceManagementMode.Automatic);
                maxVertCount = verts.Length;
            }

            int ndx = 0;

            switch (gridStyle)
            {
                case GridType.Lines:

                    // Both loops include the far edge when it falls on a multiple of the cell
                    // size, so an 800-pixel width with 16-pixel cells yields 51 vertical lines.
                    for (float y = 0; y <= GraphicsDevice.Viewport.Height; y += gridHeight)
                    {
                        verts[ndx] = new VertexPositionColor(new Vector3(0, y, 0), color);
                        verts[ndx + 1] = new VertexPositionColor(new Vector3(GraphicsDevice.Viewport.Width, y, 0), color);
                        ndx += 2;
                    }
                    for (float x = 0; x <= GraphicsDevice.Viewport.Width; x += gridWidth)
                    {
                        verts[ndx] = new VertexPositionColor(new Vector3(x, 0, 0), color);
                        verts[ndx + 1] = new VertexPositionColor(new Vector3(x, GraphicsDevice.Viewport.Height, 0), color);
                        ndx += 2;
                    }
                    break;
                case GridType.Points:
                    for (float y = 0; y <= GraphicsDevice.Viewport.Height; y += gridHeight)
                    {
                        for (float x = 0; x <= GraphicsDevice.Viewport.Width; x += gridWidth)
                        {
                            verts[ndx] = new VertexPositionColor(new Vector3(x, y, 0), color);
                            ndx++;
                        } 
                    }
                    break;
            }

            vb.SetData<VertexPositionColor>(verts);
            // The draw count follows the vertices filled, not the array length or the buffer
            // capacity, so neither spare default vertices nor a buffer left over from a larger
            // grid are drawn.
            vertCount = ndx;
           
        }
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice g = GraphicsDevice;

            g.VertexDeclaration = decl;
            // The stride is one VertexPositionColor, matching the declaration set above.
            g.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);

            fx.View = gridCamera.ViewMatrix;
            fx.Projection = gridCamera.ProjectionMatrix;
           
            // Translating by the negated camera position moves the grid opposite to the camera, in
            // step with MapRenderer subtracting the camera position from block rectangles.
            fx.World = Microsoft.Xna.Framework.Matrix.CreateTranslation(-editor.cam.Position);
            fx.VertexColorEnabled = true;
            fx.TextureEnabled = false;

            fx.Begin();
            foreach (EffectPass pass in fx.CurrentTechnique.Passes)
            {
                pass.Begin();

                switch (gridStyle)
                {
                    case GridType.Lines:
                        // A line list takes two vertices per primitive, so the count is halved; a
                        // point list takes one vertex each.
                        g.DrawPrimitives(PrimitiveType.LineList, 0, vertCount / 2);
                        break;
                    case GridType.Points:
                        g.RenderState.PointSize = pointSize;
                        g.DrawPrimitives(PrimitiveType.PointList, 0, vertCount);
                        break;
                }
                pass.End();
            }
            fx.End();
           

            base.Draw(gameTime);
        }
       
    }
}
