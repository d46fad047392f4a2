// Stand-in for the XNA Framework 1.0 graphics types. Nothing is rasterized: each draw call is
// recorded (StandIn.cs) so that the `screen` input line can print what the last frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum ResourceUsage { None = 0, Dynamic = 512 }
    public enum ResourceManagementMode { Automatic, Manual }
    public enum SurfaceFormat { Color = 1 }
    public enum SpriteBlendMode { AlphaBlend = 1 }
    public enum SpriteSortMode { Deferred }
    public enum SaveStateMode { None }
    public enum SpriteEffects { None = 0 }
    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3 }
    public enum VertexElementFormat { Vector3 = 2, Color = 4 }
    public enum VertexElementMethod { Default = 0 }
    public enum VertexElementUsage { Position = 0, Color = 10 }

    /// <summary>A colour with byte channels, packed as in XNA.</summary>
    [Serializable]
    public struct Color
    {
        private byte r, g, b, a;

        public Color(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }

        public byte R { get { return r; } }
        public byte G { get { return g; } }
        public byte B { get { return b; } }
        public byte A { get { return a; } }

        public Vector3 ToVector3() { return new Vector3(r / 255f, g / 255f, b / 255f); }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }

        public override string ToString() { return "{R:" + r + " G:" + g + " B:" + b + " A:" + a + "}"; }
    }

    /// <summary>The area of the back buffer drawn to.</summary>
    [Serializable]
    public struct Viewport
    {
        private int x, y, width, height;
        private float minDepth, maxDepth;

        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        public int Width { get { return width; } set { width = value; } }
        public int Height { get { return height; } set { height = value; } }
        public float MinDepth { get { return minDepth; } set { minDepth = value; } }
        public float MaxDepth { get { return maxDepth; } set { maxDepth = value; } }
    }

    /// <summary>Device state that the project sets.</summary>
    public class RenderState
    {
        /// <summary>
        /// The point size is dropped in this stub, whereas XNA sets it on the device for point-list
        /// drawing.
        /// </summary>
        public float PointSize { set { } }
    }

    /// <summary>One vertex stream of the device.</summary>
    public class VertexStream
    {
        private VertexBuffer source;

        public VertexBuffer VertexBuffer { get { return source; } }

        /// <summary>
        /// The offset and stride are ignored here, whereas XNA uses them to find each vertex in the
        /// buffer; only the buffer is kept, for the check in DrawPrimitives.
        /// </summary>
        public void SetSource(VertexBuffer vb, int offsetInBytes, int vertexStride)
        {
            source = vb;
        }
    }

    public class VertexStreamCollection
    {
        private VertexStream[] streams = new VertexStream[] { new VertexStream(), new VertexStream() };
        public VertexStream this[int index] { get { return streams[index]; } }
    }

    /// <summary>The headless graphics device: an 800x600 viewport whose draw calls are recorded.</summary>
    public class GraphicsDevice : IDisposable
    {
        internal const int DefaultWidth = 800, DefaultHeight = 600;

        private Viewport viewport;
        private RenderState renderState = new RenderState();
        private VertexStreamCollection vertices = new VertexStreamCollection();
        private VertexDeclaration vertexDeclaration;
        internal BasicEffect activeEffect;

        public GraphicsDevice()
        {
            viewport.Width = DefaultWidth;
            viewport.Height = DefaultHeight;
            viewport.MaxDepth = 1.0f;
        }

        public Viewport Viewport { get { return viewport; } set { viewport = value; } }
        public RenderState RenderState { get { return renderState; } }
        public VertexStreamCollection Vertices { get { return vertices; } }
        public VertexDeclaration VertexDeclaration { set { vertexDeclaration = value; } }

        /// <summary>
        /// Nothing is cleared in this stub: the colour is only recorded for the screen listing.
        /// </summary>
        public void Clear(Color color) { StandIn.RecordClear(color); }

        /// <summary>
        /// startVertex is ignored and nothing is rasterized, unlike XNA; the effect recorded is the
        /// BasicEffect between Effect.Begin and End, or null outside them.
        /// </summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            if (vertices[0].VertexBuffer == null || vertexDeclaration == null)
                throw new InvalidOperationException("A vertex declaration and stream 0 must be set before DrawPrimitives.");
            StandIn.RecordPrimitives(primitiveType, primitiveCount, activeEffect);
        }

        public void Dispose() { }
    }

    /// <summary>Base of the graphics resources.</summary>
    public abstract class GraphicsResource : IDisposable
    {
        public virtual void Dispose() { }
    }

    public abstract class Texture : GraphicsResource { }

    /// <summary>A 2D texture: its size is kept (read from PNG or DDS data by FromFile); no pixels are decoded.</summary>
    public class Texture2D : Texture
    {
        private int width, height;
        private string sourceName;

        /// <summary>
        /// numberLevels, usage, format and resourceManagementMode are ignored, unlike XNA, which
        /// allocates the surface to match them; only the size is kept.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, ResourceUsage usage, SurfaceFormat format, ResourceManagementMode resourceManagementMode)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
            this.width = width;
            this.height = height;
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, ResourceUsage usage, SurfaceFormat format)
            : this(graphicsDevice, width, height, numberLevels, usage, format, ResourceManagementMode.Automatic) { }

        public int Width { get { return width; } }
        public int Height { get { return height; } }

        /// <summary>The file the texture came from, or null.</summary>
        public string SourceName { get { return sourceName; } }

        /// <summary>
        /// The pixel data is dropped after the null check, whereas XNA copies it into the texture.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            if (data == null) throw new ArgumentNullException("data");
        }

        public static Texture2D FromFile(GraphicsDevice graphicsDevice, string filename)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                return FromFile(graphicsDevice, fs);
            }
        }

        /// <summary>
        /// Only a PNG or DDS header is read, to find the size; XNA decodes the whole image and also
        /// accepts formats such as BMP and JPG, which throw here.
        /// </summary>
        public static Texture2D FromFile(GraphicsDevice graphicsDevice, Stream textureStream)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
            if (textureStream == null) throw new ArgumentNullException("textureStream");
            byte[] head = new byte[24];
            int read = 0, n;
            while (read < head.Length && (n = textureStream.Read(head, read, head.Length - read)) > 0) read += n;
            int w, h;
            if (read >= 24 && head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
            {
                w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
            }
            else if (read >= 20 && head[0] == 'D' && head[1] == 'D' && head[2] == 'S' && head[3] == ' ')
            {
                h = BitConverter.ToInt32(head, 12);
                w = BitConverter.ToInt32(head, 16);
            }
            else
            {
                throw new InvalidOperationException("The texture data is not a PNG or DDS image.");
            }
            Texture2D t = new Texture2D(graphicsDevice, w, h, 1, ResourceUsage.None, SurfaceFormat.Color);
            FileStream fs = textureStream as FileStream;
            if (fs != null) t.sourceName = Path.GetFileName(fs.Name);
            return t;
        }
    }

    /// <summary>Records sprites between Begin and End.</summary>
    public class SpriteBatch
    {
        private bool inBeginEnd;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
        }

        public void Begin() { Begin(SpriteBlendMode.AlphaBlend); }
        public void Begin(SpriteBlendMode blendMode) { Begin(blendMode, SpriteSortMode.Deferred, SaveStateMode.None); }
        /// <summary>
        /// The blend, sort and save-state modes are ignored, and Draw records each sprite at once,
        /// whereas XNA submits deferred sprites at End.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            if (inBeginEnd) throw new InvalidOperationException("End must be called before Begin can be called again.");
            inBeginEnd = true;
        }

        public void End()
        {
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called before End.");
            inBeginEnd = false;
        }

        public void Dispose() { }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color);
        }

        /// <summary>
        /// The position is truncated to whole pixels here, while XNA keeps its fractional part.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            CheckTexture(texture);
            int w = sourceRectangle.HasValue ? sourceRectangle.Value.Width : texture.Width;
            int h = sourceRectangle.HasValue ? sourceRectangle.Value.Height : texture.Height;
            StandIn.RecordSprite(texture, new Rectangle((int)position.X, (int)position.Y, w, h), sourceRectangle, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            CheckTexture(texture);
            StandIn.RecordSprite(texture, destinationRectangle, sourceRectangle, color);
        }

        /// <summary>
        /// rotation, origin, effects and layerDepth are ignored, so the sprite is recorded
        /// unrotated and unflipped, unlike XNA.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, destinationRectangle, sourceRectangle, color);
        }

        private void CheckTexture(Texture2D texture)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            if (!inBeginEnd) throw new InvalidOperationException("Begin must be called before Draw.");
        }
    }

    /// <summary>Describes one element of a vertex.</summary>
    public struct VertexElement
    {
        /// <summary>
        /// Every argument is dropped, unlike XNA, which keeps them as the element's fields.
        /// </summary>
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex) { }
    }

    public class VertexDeclaration : GraphicsResource
    {
        /// <summary>
        /// The elements are ignored after the device null check.
        /// </summary>
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
        }
    }

    /// <summary>A vertex with a position and a colour.</summary>
    public struct VertexPositionColor
    {
        /// <summary>
        /// The position and colour are not stored, unlike XNA, whose struct keeps them as fields.
        /// </summary>
        public VertexPositionColor(Vector3 position, Color color) { }

        public const int SizeInBytes = 16;

        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0)
        };
    }

    /// <summary>A vertex with a position, a normal and a texture coordinate.</summary>
    public struct VertexPositionNormalTexture
    {
        public VertexPositionNormalTexture(Vector3 position, Vector3 normal, Vector2 textureCoordinate) { }

        public const int SizeInBytes = 32;
    }

    /// <summary>A vertex buffer: nothing is rasterized, so the data is not kept.</summary>
    public class VertexBuffer : GraphicsResource
    {
        /// <summary>
        /// The size, usage and mode are ignored and no memory is allocated.
        /// </summary>
        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, ResourceUsage usage, ResourceManagementMode resourceManagementMode)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
        }

        public void SetData<T>(T[] data) where T : struct
        {
            if (data == null) throw new ArgumentNullException("data");
        }
    }

    public class EffectPool { }

    /// <summary>A pass of an effect; Begin and End must pair inside the effect's Begin and End.</summary>
    public class EffectPass
    {
        private Effect effect;
        internal EffectPass(Effect effect) { this.effect = effect; }
        /// <summary>
        /// Begin only checks that the effect has begun, whereas XNA applies the pass's device
        /// states here.
        /// </summary>
        public void Begin()
        {
            if (!effect.begun) throw new InvalidOperationException("Effect.Begin must be called before EffectPass.Begin.");
        }
        public void End() { }
    }

    public class EffectPassCollection : IEnumerable<EffectPass>
    {
        private List<EffectPass> passes = new List<EffectPass>();
        internal EffectPassCollection(EffectPass pass) { passes.Add(pass); }
        public IEnumerator<EffectPass> GetEnumerator() { return passes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return passes.GetEnumerator(); }
    }

    public class EffectTechnique
    {
        private EffectPassCollection passes;
        internal EffectTechnique(Effect effect) { passes = new EffectPassCollection(new EffectPass(effect)); }
        public EffectPassCollection Passes { get { return passes; } }
    }

    public abstract class Effect : GraphicsResource
    {
        private GraphicsDevice device;
        private EffectTechnique technique;
        internal bool begun;

        protected Effect(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
            device = graphicsDevice;
            technique = new EffectTechnique(this);
        }

        public EffectTechnique CurrentTechnique { get { return technique; } }

        /// <summary>
        /// Only a BasicEffect becomes the device's active effect; any other effect leaves it null,
        /// so its draws are recorded with no world matrix or colour.
        /// </summary>
        public virtual void Begin()
        {
            begun = true;
            device.activeEffect = this as BasicEffect;
        }

        public virtual void End()
        {
            begun = false;
            device.activeEffect = null;
        }

        /// <summary>The effect's current values are recorded with each draw, so there is nothing to commit.</summary>
        public void CommitChanges() { }
    }

    /// <summary>The basic effect: its world matrix and colour are kept and recorded with each draw.</summary>
    public class BasicEffect : Effect
    {
        private Matrix world = Matrix.Identity;
        private Vector3 diffuseColor = Vector3.One;
        private float alpha = 1.0f;

        public BasicEffect(GraphicsDevice device, EffectPool effectPool) : base(device) { }

        public Matrix World { get { return world; } set { world = value; } }
        public Vector3 DiffuseColor { get { return diffuseColor; } set { diffuseColor = value; } }
        public float Alpha { get { return alpha; } set { alpha = value; } }
        /// <summary>
        /// View, Projection, VertexColorEnabled and TextureEnabled are write-only here and their
        /// values are dropped, whereas XNA keeps them and also exposes getters.
        /// </summary>
        public Matrix View { set { } }
        public Matrix Projection { set { } }
        public bool VertexColorEnabled { set { } }
        public bool TextureEnabled { set { } }
    }
}
