/*
 * Loads a map from an XML file into a new Map step by step, doing one LoadSteps stage per Update
 * call so the work is spread over several frames. Update switches on currentStep, runs that
 * stage's parsing into the private map through the Parse*Node helpers, prints progress to
 * game.console, and then sets the next stage. The stages depend on their order: the map size is
 * read and the map initialized before blocks are set, and textures are registered before blocks
 * look them up by key. At Done the loader puts the new map in as game.CurrentMap and removes
 * itself from the game's components. Any parse error except one in the background color is thrown
 * out of Update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml;
using Zider.Collections;
using Zider.Properties;

namespace Zider.Components
{
    public class MapLoader : GameComponent
    {
		/// <summary>
		/// The stages of a load; the order they run in comes from the switch in Update, where each
		/// case sets the next stage explicitly.
		/// </summary>
		public enum LoadSteps
		{
			LoadFile = 0, ParseTitle, ParseBackgroundColor, ParseMapSize, ParseMapBlockSize, ParseTextures, ParseBlocks, Done
		}

		protected ZiderGame game;
		protected SpriteBatch sb;

		protected string mapFile = string.Empty;

		protected LoadSteps currentStep = LoadSteps.LoadFile;

		/// <summary>
		/// Guards Initialize so that a second call does not replace the SpriteBatch and
		/// XmlDocument.
		/// </summary>
		bool hasBeenInit = false;

		private XmlDocument doc;
		private Map map;

		public MapLoader(ZiderGame game, string mFile) :base(game)
        {
			this.game = game;
			this.mapFile = mFile;
			// The map is built here but is not given to the game until the Done stage.
			this.map = new Map(game);
            
        }

		public override void Initialize()
		{
			if (!hasBeenInit)
			{
				sb = new SpriteBatch(game.GraphicsDevice);
				doc = new XmlDocument();
				hasBeenInit = true;
			}
			
			base.Initialize();
		}

        public override void Update(GameTime gameTime)
        {
			
			switch (currentStep)
			{
				case LoadSteps.LoadFile:
					{
						game.console.Print(Resources.LoadingFile + " " + System.IO.Path.GetFileName(mapFile));

						try
						{
							doc.Load(mapFile);

							// Only the root element name is checked here; a missing or malformed
							// file has already made doc.Load throw.
							if (doc.DocumentElement.Name != Resources.XML_map)
								throw new System.IO.InvalidDataException(Resources.FileIsNotAValidMapFile);
						}
						catch (Exception)
						{
							throw;
						}
						currentStep = LoadSteps.ParseTitle;
					}
					break;
				
				case LoadSteps.ParseTitle:
					{
						ParseStringNode(doc.DocumentElement, Resources.XML_title, out map.mapTitle);
						game.console.Print(Resources.MapTitle + map.mapTitle);
						currentStep = LoadSteps.ParseBackgroundColor;
					}
					break;
				
				case LoadSteps.ParseBackgroundColor:
					{
						// The background color is optional. Any exception from ParseColorNode is
						// swallowed, and because the out value is assigned only at the end of a
						// successful parse, map.backgroundColor keeps the value it already had.
						try
						{
							ParseColorNode(doc.DocumentElement, Resources.XML_backgroundcolor, out map.backgroundColor, true);
						}
						catch (Exception)
						{
						}

						game.console.Print(Resources.BackgroundColor + map.BackgroundColor.ToString());
						currentStep = LoadSteps.ParseMapSize;
					}
					break;

				case LoadSteps.ParseMapSize:
					{
						ParseIntNode(doc.DocumentElement, Resources.XML_mapwidth, out map.mapWidth);
						ParseIntNode(doc.DocumentElement, Resources.XML_mapheight, out map.mapHeight);
						// Runs only after both dimensions are parsed and before ParseBlocks calls
						// map.SetBlock.
						map.Initilize();
						game.console.Print(Resources.MapSize + " " + map.mapWidth + ", " + map.mapHeight);
						currentStep = LoadSteps.ParseMapBlockSize;
					}
					break;
				
				case LoadSteps.ParseMapBlockSize:
					{
						ParseFloatNode(doc.DocumentElement, Resources.XML_blockwidth, out map.blockWidth);
						ParseFloatNode(doc.DocumentElement, Resources.XML_blockheight, out map.blockHeight);
						game.console.Print(Resources.BlockSize + " " + map.blockWidth + ", " + map.blockHeight);
						currentStep = LoadSteps.ParseTextures;
					}
					break;

				case LoadSteps.ParseTextures:
					{
						game.console.Print(Resources.ParsingTextures);

						XmlNodeList texturelistItems = doc.DocumentElement.GetElementsByTagName(Resources.XML_textures);

						// With no textures element the map gets no textures, and any block then
						// fails its texture lookup in ParseBlockInfo.
						if (texturelistItems != null && texturelistItems.Count != 0)
						{
							ParseForTextureNodes(texturelistItems);
						}

						// Resources.RKEY is a placeholder in the message text, replaced here by
						// the number of textures.
						game.console.Print(Resources.NumberOfTexturesLoaded.Replace(Resources.RKEY, map.Textures.Count.ToString()));
						currentStep = LoadSteps.ParseBlocks;
					}
					break;
				
				case LoadSteps.ParseBlocks:
					{
						game.console.Print(Resources.ParsingBlocks);
						ParseBlocks();
						
						currentStep = LoadSteps.Done;
					}
					break;

				case LoadSteps.Done:
					{
						map.mapFile = mapFile;
						// The old map is disposed before it is replaced; the loader then removes
						// itself, so Update is no longer called for it.
						game.CurrentMap.Dispose();
						game.CurrentMap = map;
						game.Components.Remove(this);
						sb.Dispose();
					}
					break;
			}

            base.Update(gameTime);
        }

		private void ParseForTextureNodes(XmlNodeList texturelistItems)
		{
			foreach (XmlNode parentnode in texturelistItems)
			{
				// SelectNodes with a bare name matches only the direct texture children of each
				// textures element, while GetElementsByTagName finds textures elements at any
				// depth.
				XmlNodeList textures = parentnode.SelectNodes(Resources.XML_texture);
				foreach (XmlNode node in textures)
				{
					string key = string.Empty;
					string value = string.Empty;
					ParseStringNode(node, Resources.XML_name, out key);
					ParseStringNode(node, Resources.XML_file, out value);

					// An entry whose name or file text is empty is skipped, but a missing name or
					// file element still throws in ParseStringNode.
					if (key != string.Empty && value != string.Empty)
					{
						TextureInfo tInfo = new TextureInfo(game, value, key);
						tInfo.Update(null);
						map.Textures.Add(key, tInfo);
					}
				}
                
			}
            
		}

		private void ParseBlocks()
		{
			XmlNodeList mapItems = doc.DocumentElement.GetElementsByTagName(Resources.XML_blocks);
			if (mapItems != null)
			{
				foreach (XmlNode blocknode in mapItems)
				{
					XmlNodeList blocks = blocknode.SelectNodes(Resources.XML_block);
					foreach (XmlNode block in blocks)
					{
						ParseBlockInfo(block);
					}
				}
			}
		}

		private void ParseBlockInfo(XmlNode blocknode)
		{
			Block CurrentBlock = null;
			int x, y;
			string TextureKey = string.Empty;
			string type = string.Empty;
			Rectangle spriteArea = new Rectangle();
			BlockType blockType = BlockType.Platform;

			ParseStringNode(blocknode, Resources.XML_type, out type);
			// The type text is matched to a BlockType member ignoring case, so "platform" and
			// "Platform" both work; an unknown name makes Enum.Parse throw ArgumentException.
			blockType = (BlockType)Enum.Parse(blockType.GetType(), type, true);   
			
			ParseIntNode(blocknode, Resources.XML_x, out x);
			ParseIntNode(blocknode, Resources.XML_y, out y);
			// These values form the source area inside the texture: sourceleft 32, sourcetop 0,
			// sourcewidth 16 and sourceheight 16 give the rectangle (32, 0, 16, 16).
			ParseIntNode(blocknode, Resources.XML_sourceleft, out spriteArea.X);
			ParseIntNode(blocknode, Resources.XML_sourcetop, out spriteArea.Y);
			ParseIntNode(blocknode, Resources.XML_sourcewidth, out spriteArea.Width);
			ParseIntNode(blocknode, Resources.XML_sourceheight, out spriteArea.Height);

			ParseStringNode(blocknode, Resources.XML_texture, out TextureKey);

			// This lookup works only because ParseTextures ran in an earlier stage; a block that
			// names a texture not defined there stops the load.
			if (!map.Textures.ContainsKey(TextureKey))
			{
				throw new KeyNotFoundException(Resources.TextureNotFoundWithKey.Replace(Resources.RKEY, TextureKey));
			}

			CurrentBlock = Helpers.CreateBlock(blockType, spriteArea, TextureKey);
			
			map.SetBlock(x, y, CurrentBlock);

			
		}
		
		///<exception>Throws a System.IO.InvalidDataException when the color could not be loaded properly.</exception>
		private void ParseColorNode(XmlNode parentnode, string name, out Color value, bool allowNull)
		{
			XmlNode tempNode = parentnode.SelectSingleNode(name);

			// With allowNull false, a missing element throws here.
			if (tempNode == null && !allowNull)
				throw new System.IO.InvalidDataException(Resources.CouldNotFindNamedElement.Replace(Resources.RKEY, name));

			// The r, g and b attributes are required. The a attribute is optional, and A stays 255
			// when it is absent, so r="255" g="128" b="0" gives the opaque Color(255, 128, 0,
			// 255).
			XmlAttribute r = tempNode.Attributes[Resources.XML_r], g = tempNode.Attributes[Resources.XML_g], b = tempNode.Attributes[Resources.XML_b], a = tempNode.Attributes[Resources.XML_a];
			byte R = 0, G = 0, B = 0, A = 255;

			if (r == null || g == null || b == null)
			{
				throw new System.MissingFieldException(Resources.ValueIsNotColor + " "+Resources.NamedElement.Replace(Resources.RKEY, name));
			}

			// Each channel must parse as a byte, so "256" or "-1" fails with InvalidDataException,
			// while missing attributes raised MissingFieldException above.
			if (!Byte.TryParse(r.Value, out R))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotColor + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}
			if (!Byte.TryParse(g.Value, out G))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotColor + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}
			if (!Byte.TryParse(b.Value, out B))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotColor + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}
			if (a != null)
			if (!Byte.TryParse(a.Value, out A))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotColor + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}

			value = new Color(R, G, B, A);

		}
		
		///<exception>Throws a System.IO.InvalidDataException when the value could not be loaded properly.</exception>
		private void ParseIntNode(XmlNode parentnode, string name, out int value)
		{
			// SelectSingleNode with a bare name returns the first child element of that name; any
			// later duplicates are ignored.
			XmlNode tempNode = parentnode.SelectSingleNode(name);

			if (tempNode == null)
				throw new System.IO.InvalidDataException(Resources.CouldNotFindNamedElement.Replace(Resources.RKEY, name));

			// Int32.TryParse also rejects text such as "1.5" and values outside the int range.
			if (!Int32.TryParse(tempNode.InnerText, out value))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotInteger + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}
		}
		
		///<exception>Throws a System.IO.InvalidDataException when the value could not be loaded properly.</exception>
		private void ParseFloatNode(XmlNode parentnode, string name, out float value)
		{
			XmlNode tempNode = parentnode.SelectSingleNode(name);

			if (tempNode == null)
				throw new System.IO.InvalidDataException(Resources.CouldNotFindNamedElement.Replace(Resources.RKEY, name));

			// The parse uses the invariant culture, so a file reads "1.5" the same way on every
			// machine, whatever its settings.
			if (!float.TryParse(tempNode.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
				throw new System.IO.InvalidDataException(Resources.ValueIsNotFloat + " " + Resources.NamedElement.Replace(Resources.RKEY, name));
			}

		}
		
		///<exception>Throws a System.IO.InvalidDataException when the value could not be loaded properly.</exception>
		private void ParseStringNode(XmlNode parentnode, string name, out string value)
		{
			XmlNode tempNode = parentnode.SelectSingleNode(name);

			if (tempNode == null)
				throw new System.IO.InvalidDataException(Resources.CouldNotFindNamedElement.Replace(Resources.RKEY, name));

			// InnerText joins the text of all descendants, so an empty element gives an empty
			// string instead of throwing.
			value = tempNode.InnerText;
		}
    }
}
