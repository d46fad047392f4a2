/*
 * Draws the outline of each rectangle in the Rectangles list as a line strip, reusing one
 * five-vertex unit square that is scaled and moved for each rectangle. Initialize builds the
 * vertex buffer and BasicEffect and takes the editor's cam as the camera. Update refreshes that
 * camera only when it reports NeedsUpdate, and Draw applies its view and projection together with
 * an extra translation by the negated camera position. Each rectangle's color sets the effect's
 * diffuse color and alpha.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicEditor.Components
{
    public class RectangleRenderer : DrawableGameComponent
    {
        /// <summary>
        /// Holds info about the rectanlge we need to draw
        /// </summary>
        public struct RectangleInfo
        {
            /// <summary>
            /// Position and size in world units; Draw uses them as the offset and scale for the
            /// unit square.
            /// </summary>
            public Rectangle rect;
            public Color color;

            /// <summary>
            /// The color-only form leaves rect as Rectangle.Empty, which draws a zero-size outline
            /// until rect is set.
            /// </summary>
            public RectangleInfo(Color c)
            {
                this.color = c;
                this.rect = Rectangle.Empty;
            }

            /// <summary>
            /// The rectangle-only form defaults the outline to white.
            /// </summary>
            public RectangleInfo(Rectangle r)
            {
                this.rect = r;
                this.color = Color.White;
            }

            public RectangleInfo(Rectangle r, Color c)
            {
                this.rect = r;
                this.color = c;
            }
        }

        #region member variables
        protected internal Editor editor;
        private VertexDeclaration decl;
        private VertexBuffer vb;
        private BasicEffect fx;
        /// <summary>
        /// Rectangles can be added at any time through the property, and each one is drawn every
        /// frame.
        /// </summary>
        private List<RectangleInfo> rectangles = new List<RectangleInfo>();
        private string camera;
        private Camera rectCamera;
        #endregion

        #region properties
        /// <summary>
        /// The name of the camera to always be synced with.
        /// </summary>
        public string Camera
        {
            get
            {
                return camera;
            }

            set
            {
                camera = value;
            }
        }

        public List<RectangleInfo> Rectangles
        {
            get
            {
                return rectangles;
            }
        }
        #endregion

        public RectangleRenderer(Game game)
            : base(game)
        {
            editor = (Editor)game;
        }

        public override void Initialize()
        {
            base.Initialize();

            decl = new VertexDeclaration(GraphicsDevice, VertexPositionColor.VertexElements);
            fx = new BasicEffect(GraphicsDevice, null);

            //create the rectangle ppoints
		    VertexPositionColor[] data = new VertexPositionColor[5] 
            {
			    new VertexPositionColor(Vector3.Zero,  Color.White),
                new VertexPositionColor(Vector3.Right, Color.White),
			    new VertexPositionColor(Vector3.Right + Vector3.Up, Color.White),
			    new VertexPositionColor(Vector3.Up, Color.White),
			    new VertexPositionColor(Vector3.Zero, Color.White)
		    };

            // The five vertices trace the unit square's corners and return to the origin, so a
            // four-segment line strip closes the outline.
            vb = new VertexBuffer(GraphicsDevice, 5 * VertexPositionColor.SizeInBytes, ResourceUsage.None, ResourceManagementMode.Automatic);
	        vb.SetData<VertexPositionColor>(data);

           
            // Update and Draw both read rectCamera, so they depend on Initialize having run first.
            rectCamera = editor.cam;//set the default camera.
        }

        public override void Update(GameTime gameTime)
        {
            if (rectCamera.NeedsUpdate)
                rectCamera.Update();

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = GraphicsDevice;

            device.VertexDeclaration = decl;
            device.Vertices[0].SetSource(vb, 0, VertexPositionColor.SizeInBytes);
            fx.View = rectCamera.ViewMatrix;
            fx.Projection = rectCamera.ProjectionMatrix;
            Matrix cameraPos = Matrix.CreateTranslation(-editor.cam.Position);
            fx.VertexColorEnabled = true;
            fx.TextureEnabled = false;
            fx.Begin();

            foreach (EffectPass pass in fx.CurrentTechnique.Passes)
            {
                pass.Begin();

                foreach (RectangleInfo info in rectangles)
                {
                    // Scaling then translating maps the unit square onto the rectangle, e.g. rect
                    // 0,0,320,160 gives corners (0,0), (320,0), (320,160) and (0,160) before the
                    // camera offset.
                    fx.World = Matrix.CreateScale(info.rect.Width, info.rect.Height, 1) *
                               Matrix.CreateTranslation(info.rect.X, info.rect.Y, 0f) * cameraPos;
                    fx.DiffuseColor = info.color.ToVector3();
                    // Alpha is the color's alpha byte as a fraction, e.g. 255 gives 1 and 128
                    // gives about 0.5.
                    fx.Alpha = info.color.A / 255f;
                    // Values set after pass.Begin reach the device only when committed.
                    fx.CommitChanges();

                    // Four line primitives starting at vertex 0 use all five buffered vertices.
                    device.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
                }

                pass.End();
            }

            fx.End();
            base.Draw(gameTime);
        }
    }
}
