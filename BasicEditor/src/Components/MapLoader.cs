/*
 * Loads a map from an XML file one stage per Update call, filling editor.CurrentMap with its
 * title, size and blocks and editor.gameTextures with its textures, while Draw prints each
 * progress message from the info list along the bottom of the screen. currentStep drives a state
 * machine through LoadSteps in declaration order, and each stage depends on those before it: the
 * block array is sized from the map size, and each block looks up a texture loaded earlier. A
 * missing element, a bad number, an unknown block type or an unloaded texture raises an exception
 * out of Update. After the text fades out, the Done stage removes this component, disposes its
 * SpriteBatch and adds the border, grid, map and block-editor components in its place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Collections.Specialized;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BasicEditor.Components
{
    public class MapLoader : DrawableGameComponent
    {
        protected Editor editor;
        protected SpriteBatch sb;
        /// <summary>
        /// Holds the parsed map XML; created in Initialize and read by every parsing stage.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Directory containing the map file; texture file names are resolved relative to it.
        /// </summary>
        protected string path;
        /// <summary>
        /// describes the different stages of loading
        /// </summary>
        public enum LoadSteps
        {
            LoadFile,
            ParseTitle,
            ParseMapSize,
            ParseMapBlockSize,
            ParseTextures,
            ParseBlocks,
            FadeOut,
            Done
        };
       
        #region member variables
        /// <summary>
        /// Holds only the file name after construction; the directory part goes to path.
        /// </summary>
        protected string gameFile = string.Empty;
        /// <summary>
        /// Advances by one stage per Update call, except FadeOut, which can stay for many frames
        /// until the fade ends.
        /// </summary>
        protected LoadSteps currentStep = LoadSteps.LoadFile;
        /// <summary>
        /// Progress messages in the order they were added; Draw shows the newest at the bottom of
        /// the screen.
        /// </summary>
        protected StringCollection info = new StringCollection();//holds additonal info
        /// <summary>
        /// Text opacity, from 1 down to 0; Draw scales it to an alpha byte, e.g. 0.5 gives 127.
        /// </summary>
        private float fadeValue = 1;
        /// <summary>
        /// Opacity lost per elapsed millisecond; at 0.001 the fade from 1 to 0 takes 1000 ms.
        /// </summary>
        private float fadeSpeed = 0.001f;
        private bool fadeOut = true;
        private Color fontColor = Color.White;
        /// <summary>
        /// While set, the FadeOut stage skips the fade and moves straight to Done.
        /// </summary>
        private bool paused = false;
        #endregion

        #region properties
        /// <summary>
        /// Resets the fade value back to 1
        /// </summary>
        public void ResetFade()
        {
            fadeValue = 1f;
        }

        /// <summary>
        /// gets/sets if this is paused
        /// </summary>
        public bool Paused
        {
            get
            {
                return paused;
            }

            set
            {
                paused = value;
            }
        }

        /// <summary>
        /// gets or sets the color that the font font is drawn in.
        /// </summary>
        public Color FontColor
        {
            get
            {
                return fontColor;
            }

            set
            {
                fontColor = value;
            }
        }

        /// <summary>
        /// gets or sets if to fade in or out
        /// </summary>
        public bool FadeOut
        {
            get
            {
                return fadeOut;
            }

            set
            {
                fadeOut = value;
            }
        }

        /// <summary>
        /// gets or sets how quick to fade the text in/out
        /// </summary>
        public float FadeSpeed
        {
            get
            {
                return fadeSpeed;
            }

            set
            {
                // Math.Abs stores a negative value as its magnitude, e.g. -0.002 becomes 0.002; a
                // speed of 0 leaves fadeValue unchanged, so the FadeOut stage never finishes while
                // fading is on and not paused.
                fadeSpeed = Math.Max(0f, Math.Abs(value));
            }
        }
        #endregion

        public MapLoader(Game game, string gameFile)
            : base(game)
        {
            editor = (Editor)game;

            this.gameFile = gameFile;
            // Splits the given path: e.g. maps/level1.xml puts the absolute directory of maps in
            // path and level1.xml in gameFile.
            path = Path.GetFullPath(gameFile);
            path = Path.GetDirectoryName(path);
            this.gameFile = Path.GetFileName(gameFile);
        }

        public override void Initialize()
        {
            sb = new SpriteBatch(editor.GraphicsDevice);
            doc = new XmlDocument();
            base.Initialize();
        }

        /// <summary>
        /// Using the current load step, step through each step until we are done reading the map..
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            XmlNodeList list;

            switch(currentStep)
            {
                case LoadSteps.LoadFile:
                    info.Add("Loading file '" + gameFile + "'");
                    try
                    {
		                // Loads relative to the stored directory; a missing or malformed file
		                // throws out of Update.
		                doc.Load(Path.Combine(path, gameFile));
                    
		                // Only a root element named map is accepted, and the name is matched
		                // case-sensitively.
		                if(doc.DocumentElement.Name != "map")
			                throw new InvalidDataException("File does not appear to be a valid map file.");
                    }
                    catch(Exception)
                    {
                        throw;
                    }
                    
                    currentStep = LoadSteps.ParseTitle;
                    break;

                case LoadSteps.ParseTitle://title of the map
                    // Elements are looked up as direct children of the root, so a title nested
                    // deeper is not found and throws.
                    ParseStringNode(doc.DocumentElement, "title", out editor.CurrentMap.mapTitle);
                    info.Add("Map Title: " + editor.CurrentMap.mapTitle);
                    currentStep = LoadSteps.ParseMapSize;
                    break;

                case LoadSteps.ParseMapSize://number blocks the map uses
                    ParseIntNode(doc.DocumentElement, "mapwidth", out editor.CurrentMap.mapWidth);
                    ParseIntNode(doc.DocumentElement, "mapheight", out editor.CurrentMap.mapHeight);
                    // Must follow both size reads: it allocates a new mapWidth by mapHeight block
                    // array, discarding any blocks already held, and SetBlock later ignores
                    // positions outside that array.
                    editor.CurrentMap.Initilize();
                    info.Add("Map Size: " + editor.CurrentMap.mapWidth + ", " + editor.CurrentMap.mapHeight);
                    currentStep = LoadSteps.ParseMapBlockSize;
                    break;

                case LoadSteps.ParseMapBlockSize://width and height of the block.
                    // The Done stage multiplies these block sizes by the block counts to get the
                    // world border size.
                    ParseFloatNode(doc.DocumentElement, "blockwidth", out editor.CurrentMap.blockWidth);
                    ParseFloatNode(doc.DocumentElement, "blockheight", out editor.CurrentMap.blockHeight);
                    info.Add("Block Size: " + editor.CurrentMap.blockWidth + ", " + editor.CurrentMap.blockHeight);
                    currentStep = LoadSteps.ParseTextures;
                    break;

                case LoadSteps.ParseTextures:
                    info.Add("Parsing textures ...");
                    // GetElementsByTagName matches textures elements at any depth, while
                    // ParseForTextureNodes reads only their direct texture children.
                    list = doc.DocumentElement.GetElementsByTagName("textures");
                    
                    if (list != null && list.Count > 0)
                    {
                        ParseForTextureNodes(list);
                    }
                    
                    // The count is of the whole texture dictionary, so it includes any textures
                    // that were already in it before this load.
                    info.Add("... " + editor.gameTextures.Count + " textures loaded.");
                    currentStep = LoadSteps.ParseBlocks;
                    break;

                case LoadSteps.ParseBlocks:
                    info.Add("Parsing blocks ...");
                    // Must run after ParseTextures, because each block looks up its texture by
                    // name and throws if it is absent.
                    ParseBlocks();
                    currentStep = LoadSteps.FadeOut;
                    break;

                case LoadSteps.FadeOut:
                    if(fadeOut && !paused)
                    {
                        // The fade is tied to elapsed time, e.g. at speed 0.001 a 16 ms frame
                        // lowers fadeValue from 1 to 0.984.
                        fadeValue -= (fadeSpeed * gameTime.ElapsedGameTime.Milliseconds);
                        // Clamped so the equality test below can reach exactly 0 instead of going
                        // negative.
                        fadeValue = Math.Max(0f, fadeValue);

                        if (fadeValue == 0)
                        {
                            currentStep = LoadSteps.Done;
                        }
                    }
                    else
                    {
                        // Reached when fading is off or paused: the text keeps its current opacity
                        // and loading finishes at once.
                        currentStep = LoadSteps.Done;
                    }
                    break;

                case LoadSteps.Done:
                    info.Add("Done.");
                    editor.Components.Remove(this);
                    sb.Dispose();

                    RectangleRenderer worldborder = new RectangleRenderer(editor);
                    // World border size is block count times block size, e.g. 20 blocks 16 units
                    // wide give 320.
                    int w = (int)(editor.CurrentMap.mapWidth * editor.CurrentMap.blockWidth);
                    int h = (int)(editor.CurrentMap.mapHeight * editor.CurrentMap.blockHeight);
                    worldborder.Rectangles.Add(new RectangleRenderer.RectangleInfo(new Rectangle(0, 0, w, h), Color.Red));           
                        
                    editor.Components.Add(worldborder);
                    editor.Components.Add(new GridRenderer(editor, editor.CurrentMap.blockWidth, editor.CurrentMap.blockHeight));
                    editor.Components.Add(new MapRenderer(editor));
                    editor.Components.Add(new BlockEditor(editor));
                    break;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Parses the given node list and creates each texture.
        /// </summary>
        /// <param name="texturelistItems"></param>
        private void ParseForTextureNodes(XmlNodeList texturelistItems)
        {
            //loop though each textures item child nodes so we can get textures to load
            foreach (XmlNode n in texturelistItems)
            {
                // Only direct texture children of each textures element are read.
                XmlNodeList texlist = n.SelectNodes("texture");
                foreach (XmlNode t in texlist)
                {
                    Texture2D tex;
                    string name = string.Empty, 
                           texfile = string.Empty;

                    ParseStringNode(t, "name", out name);
                    ParseStringNode(t, "file", out texfile);

                    // Entries with an empty name or file are skipped silently rather than failing
                    // the load.
                    if (name != string.Empty && texfile != string.Empty)
                    {
                        string texpath = Path.Combine(path, texfile);

                        try
                        {
                            // The file path is relative to the map's directory; a load failure
                            // propagates out of Update.
                            tex = Texture2D.FromFile(editor.GraphicsDevice, texpath);
                        }
                        catch (Exception)
                        {
                            throw;
                        }

                        // Dictionary.Add throws on a duplicate name, including a name already
                        // present from an earlier load into the same dictionary.
                        editor.gameTextures.Add(name, tex);
                    }
                }
            }
        }

        private void ParseBlocks()
        {
            // Matches blocks elements at any depth; with none, no block is placed and every cell
            // stays as Initilize left it.
            XmlNodeList bl = doc.DocumentElement.GetElementsByTagName("blocks");

            if (bl != null)
            {
                foreach (XmlNode n in bl)
                {
                    XmlNodeList blockslist = n.SelectNodes("block");

                    foreach (XmlNode b in blockslist)
                    {
                        ParseBlockInfo(b);
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the type and rectangle info for the map block
        /// </summary>
        /// <param name="blocknode"></param>
        /// <returns></returns>
        private void ParseBlockInfo(XmlNode blocknode)
        {
            Block b;
            int x,y;
            string texname = string.Empty;
            string blockname = string.Empty;
            Rectangle r = new Rectangle();
            // This default only supplies the enum type for Enum.Parse below; Enum.Parse either
            // overwrites it or throws.
            BlockType type = BlockType.Platform;

            ParseStringNode(blocknode, "type", out blockname);
            // Parsed case-insensitively, so platform and Platform both match; an unknown name
            // throws from Enum.Parse, and Helpers.CreateBlock throws for any type other than
            // Platform.
            type = (BlockType)Enum.Parse(type.GetType(), blockname, true);
            // x and y index the block grid cell, while the source fields select the region of the
            // texture.
            ParseIntNode(blocknode, "x", out x);
            ParseIntNode(blocknode, "y", out y);
            // The out parameters write straight into the rectangle's fields.
            ParseIntNode(blocknode, "sourceleft", out r.X);
            ParseIntNode(blocknode, "sourcetop", out r.Y);
            ParseIntNode(blocknode, "sourcewidth", out r.Width);
            ParseIntNode(blocknode, "sourceheight", out r.Height);
            ParseStringNode(blocknode, "texture", out texname);

            if (!editor.gameTextures.ContainsKey(texname))
            {
                throw new KeyNotFoundException("Texture with the name '" + texname + "' is not loaded in texture list.");
            }

            b = Helpers.CreateBlock(type, r, editor.gameTextures[texname]);        
            // SetBlock returns without storing for a cell outside the map, so such a block is
            // dropped without error.
            editor.CurrentMap.SetBlock(x, y, b);
        }

        private void ParseIntNode(XmlNode parentnode, string name, out int value)
        {
            // SelectSingleNode treats name as an XPath relative to parentnode, so only a direct
            // child element matches and the first one wins.
            XmlNode n = parentnode.SelectSingleNode(name);

            if (n == null)
                throw new InvalidDataException("Could not find '" + name + "' element.");

            // TryParse uses the current culture and rejects empty or non-numeric text, e.g. 16.0
            // fails as an integer.
            if (!int.TryParse(n.InnerText, out value))
            {
                throw new InvalidDataException("'" + name + "' element does not appear to be a integer value.");
            }
        }

        private void ParseFloatNode(XmlNode parentnode, string name, out float value)
        {
            XmlNode n = parentnode.SelectSingleNode(name);

            if (n == null)
                throw new InvalidDataException("Could not find '" + name + "' element.");

            // Float text is read with the current culture, so its decimal separator must match
            // that culture.
            if (!float.TryParse(n.InnerText, out value))
            {
                throw new InvalidDataException("'" + name + "' element does not appear to be a integer value.");
            }
        }

        private void ParseStringNode(XmlNode parentnode, string name, out string value)
        {
            XmlNode n = parentnode.SelectSingleNode(name);

            if (n == null)
                throw new InvalidDataException("Could not find '" + name + "' element.");
            
            // InnerText joins all descendant text; an empty element yields an empty string, which
            // the texture parsing treats as missing.
            value = n.InnerText;
        }

        public override void Draw(GameTime gameTime)
        {
            // Lines stack upward from the bottom: e.g. with a 600 pixel viewport, font height 16
            // and line spacing 4, the newest message sits at y 584 and the one before it at 564.
            int y = GraphicsDevice.Viewport.Height - editor.font.Height;
            // Only the alpha follows the fade; the red, green and blue come from FontColor.
            Color c = new Color(fontColor.R, fontColor.G, fontColor.B, (byte)(fadeValue * 255));

            // Iterates newest first, so the latest message is lowest and older ones move up.
            for (int i = info.Count - 1; i >= 0; i--)
            {
                editor.font.DrawText(info[i], 0, y, c);
                y -= (editor.font.Height + editor.font.LineSpacing);
            }

            base.Draw(gameTime);
        }
    }
}
