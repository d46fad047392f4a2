using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Zider.Collections
{
    /// <summary>
    /// This holds a texture and the file it comes from. When textureNeedsUpdate is set, Update
    /// reloads it from the file.
    /// </summary>
    public class TextureInfo
    {
        public TextureInfo(ZiderGame g)
        {
            this.game = g;
        }

        public TextureInfo(ZiderGame g, string file, string name, Texture2D t)
        {
            game = g;
            sourceFile = file;
            texName = name;
            textureNeedsUpdate = false;
            tex = t;
        }

        /// <summary>
        /// This constructor only records the file. The texture stays null until an Update finds the
        /// file on disk.
        /// </summary>
        public TextureInfo(ZiderGame g, string file, string name)
        {
            game = g;
            sourceFile = file;
            textureNeedsUpdate = true;
            texName = name;
        }

        /// <summary>
        /// The constructors that take only a texture leave game null. Update then has no device to
        /// load with, so it leaves a pending reload pending.
        /// </summary>
        public TextureInfo(Texture2D t)
        {
            tex = t;
            textureNeedsUpdate = false;
        }

        public TextureInfo(Texture2D t, string file)
        {
            tex = t;
            sourceFile = file;
            textureNeedsUpdate = false;
        }

        protected Texture2D tex;
        protected string texName;
        protected string sourceFile;
        protected ZiderGame game;
        protected bool textureNeedsUpdate = true;

        public virtual bool TextureNeedsUpdate
        {
            get { return textureNeedsUpdate; }
        }

        public virtual string SourceFile
        {
            get { return sourceFile; }
            // Setting the source file marks the texture for reloading on the next Update.
            set { sourceFile = value; textureNeedsUpdate = true; }
        }

        public virtual void Update(GameTime gameTime)
        {
            // The path is relative to the current directory, which GameLoader sets to the game
            // file's folder. With no source file there is no file to find.
            string file = Path.Combine(Environment.CurrentDirectory, SourceFile ?? string.Empty);
            // If the file is missing, or there is no game to load it with, the flag stays set and
            // the load is retried on every Update.
            if (textureNeedsUpdate && game != null && File.Exists(file))
            {
                Texture2D t = Texture2D.FromFile(game.GraphicsDevice, file);
                // The texture it replaces is released.
                if (this.tex != null) this.tex.Dispose();
                this.tex = t;
                textureNeedsUpdate = false;
            }
        }

        public virtual string TextureName
        {
            get
            {
                return texName;
            }
            set
            {
                texName = value;
            }
        }

        public virtual Texture2D Texture
        {
            get
            {
                return tex;
            }
            set
            {
                tex = value;
            }
        }
    }
    public class TextureDictionary : System.Collections.Generic.Dictionary<string, TextureInfo>
    {
        public TextureDictionary() : base() { }
    }
}
