/*
 * Draws rectangle outlines from two collections, a plain list and a name-keyed dictionary, drawing
 * each visible entry as one unit square stretched and moved by a world matrix. Initialize creates
 * the shared five-vertex buffer and takes game.cam as the camera, and Update refreshes that
 * camera's matrices when dirty. Draw walks both collections every frame, so callers change what
 * appears by editing Rectangles or NamedRectangles directly.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zider.Components
{
    public class RectangleRenderer : DrawableGameComponent
    {
        protected internal ZiderGame game;
        private VertexDeclaration decl;
        private VertexBuffer vb;
        private BasicEffect fx;
        private string camera = null;
        public string Camera { get { return camera; } set { camera = value; } }

        public class RectangleInfo
        {
            public Rectangle rect;
            public Color color;
            /// <summary>
            /// Defaults to false, and only the constructors taking vis set it, so an entry is drawn
            /// only after Visible is set true.
            /// </summary>
            private bool visible;
            public bool Visible
            {
                get { return visible; }
                set { visible = value; }
            }

            /// <summary>
            /// Leaves rect and color at their zero defaults: an empty rectangle and a fully
            /// transparent colour.
            /// </summary>
            public RectangleInfo()
            {
            }

            public RectangleInfo(Color c)
            {
                color = c;
                // An empty rectangle scales the square down to a point.
                rect = Rectangle.Empty;
            }
            public RectangleInfo(Rectangle r)
            {
                rect = r;
                color = Color.White;
            }
            public RectangleInfo(Rectangle r, Color c)
            {
                rect = r;
                color = c;
            }

            public RectangleInfo(bool vis)
            {
                visible = vis;
            }

            public RectangleInfo(Color c, bool vis)
            {
                color = c;
                rect = Rectangle.Empty;
                visible = vis;
            }
            public RectangleInfo(Rectangle r, bool vis)
            {
                rect = r;
                color = Color.White;
                visible = vis;
            }
            public RectangleInfo(Rectangle r, Color c, bool vis)
            {
                rect = r;
                color = c;
                visible = vis;
            }
        }

        private List<RectangleInfo> rectangles = new List<RectangleInfo>();
        public List<RectangleInfo> Rectangles { get { return rectangles; } }
        private Dictionary<string, RectangleInfo> namedRectangles = new Dictionary<string, RectangleInfo>();
        public Dictionary<string, RectangleInfo> NamedRectangles { get { return namedRectangles; } }
        private Camera rectCamera;

        public RectangleRenderer(ZiderGame game) : base(game)
        {
            this.game = game;
        }

        public override void Initialize()
        {
            base.Initialize();

            decl = new VertexDeclaration(GraphicsDevice, VertexPositionColor.VertexElements);
            fx = new BasicEffect(GraphicsDevice, null);
            // The corners of a unit square, counter-clockwise from the origin, with the origin
            // repeated so a four-segment line strip closes the outline.
            VertexPositionColor[] v = new VertexPositionColor[5];
            v[0] = new VertexPositionColor(Vector3.Zero, Color.White);
            v[1] = new VertexPositionColor(Vector3.Right, Color.White);
            v[2] = new VertexPositionColor(Vector3.Right + Vector3.Up, Color.White);
            v[3] = new VertexPositionColor(Vector3.Up, Color.White);
            v[4] = new VertexPositionColor(Vector3.Zero, Color.White);
            vb = new VertexBuffer(GraphicsDevice, v.Length * VertexPositionColor.SizeInBytes, ResourceUsage.None, ResourceManagementMode.Automatic);
            vb.SetData(v);

            rectCamera = game.cam;
        }

        public override void Update(GameTime gameTime)
        {
            // The camera is the game's shared cam, so this may refresh it for other components
            // too.
            if (rectCamera.NeedsUpdate) rectCamera.Update();
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = GraphicsDevice;
            device.VertexDeclaration = decl;
            device.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            fx.View = rectCamera.ViewMatrix;
            fx.Projection = rectCamera.ProjectionMatrix;
            // Built once per frame and applied to every rectangle; with the camera at (0, 0, 100)
            // it moves them to z = -100.
            Matrix voffset = Matrix.CreateTranslation(-game.cam.Position);
            fx.VertexColorEnabled = true;
            fx.TextureEnabled = false;
            fx.Begin();
            foreach (EffectPass pass in fx.CurrentTechnique.Passes)
            {
                pass.Begin();
                
                foreach (RectangleInfo r in rectangles)
                {
                    if (!r.Visible) continue;
                    // Scale first, then translate: for rect (10, 20, 30, 40) the corner (1, 1)
                    // goes to (30, 40), then to (40, 60).
                    fx.World = Matrix.CreateScale(r.rect.Width, r.rect.Height, 1.0f) * Matrix.CreateTranslation(r.rect.X, r.rect.Y, 0.0f) * voffset;
                    fx.DiffuseColor = r.color.ToVector3();
                    // Turns the 0 to 255 alpha byte into 0 to 1; for example, 128 becomes about
                    // 0.502.
                    fx.Alpha = (float)r.color.A / 255;
                    // Values set after pass.Begin reach the device only when committed.
                    fx.CommitChanges();
                    // Four line segments from the five vertices.
                    device.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
                }

                // The dictionary must not change while its keys are enumerated, or the enumeration
                // throws.
                foreach (string key in namedRectangles.Keys)
                {
                    RectangleInfo r = namedRectangles[key];
                    if (!r.Visible) continue;
                    fx.World = Matrix.CreateScale(r.rect.Width, r.rect.Height, 1.0f) * Matrix.CreateTranslation(r.rect.X, r.rect.Y, 0.0f) * voffset;
                    fx.DiffuseColor = r.color.ToVector3();
                    fx.Alpha = (float)r.color.A / 255;
                    // Values set after pass.Begin reach the device only when committed.
                    fx.CommitChanges();
                    device.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
                }

                pass.End();
            }
            fx.End();

            base.Draw(gameTime);
        }
    }
}
