/*
 * Writes a Map to an XML file. Save builds a document with an empty map root and appends the
 * title, size and block-size elements. It then adds a textures section from the game's current map
 * and a blocks section from the held map, and finally writes the document to disk. Every element
 * is made through CreateNode, which attaches it to its parent and adds text only when the value is
 * non-empty. Progress and the final result are printed to the game console between steps.
 */
using System;
using System.Xml;
using Microsoft.Xna.Framework;

using Zider.Collections;
using Zider.Commands;
using Zider.Components;
using Zider.Controllers;
using Zider.Dialogs;
using Zider.Interfaces;
using Zider.Properties;

using xFripperyXNA;

namespace Zider.Classes
{
    public class MapSaver
    {
        /// <summary>
        /// The map whose title, sizes and blocks are written; replacing it through Map changes what
        /// the next Save writes.
        /// </summary>
        private Map map;
        /// <summary>
        /// Supplies the console for progress output and CurrentMap, the source of the texture list.
        /// </summary>
        private ZiderGame game;

        #region Getters/Setters

        public Map Map { get { return map; } set { map = value; } }
        #endregion

        public MapSaver(ZiderGame e, Map m) { map = m; game = e; }

        /// <summary>
        /// Main method for creating the Map file to be saved.
        /// </summary>
        /// <param name="file">Name of the Map file to save</param>
        /// <returns>True when the file was written; a failed save is also reported on the console</returns>
        public bool Save(string file)
        {
            XmlDocument doc = new XmlDocument();

            // Starting from a parsed skeleton gives the document its declaration and an empty
            // root; every later section is appended to it in the order title, sizes, textures,
            // blocks.
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n" +
                        "<map>\n" +
                        "</map>");
            XmlNode root = doc.DocumentElement;
            
            game.Console.Print(Resources.SavingMapHeader + Resources.DottedPause);
            
            CreateNode(root, Resources.XML_title, map.MapTitle);

            CreateNode(root, Resources.XML_mapwidth, map.MapWidth.ToString());
            CreateNode(root, Resources.XML_mapheight, map.MapHeight.ToString());

            // Block sizes are written in the invariant culture, the one MapLoader reads them in.
            CreateNode(root, Resources.XML_blockwidth, map.BlockWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
            CreateNode(root, Resources.XML_blockheight, map.BlockHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));

            game.Console.Print(Resources.DottedPause + Resources.Done);

            game.Console.Print(Resources.SavingTextures + Resources.DottedPause);

            SaveTextures(root);

            game.Console.Print(Resources.DottedPause + Resources.Done);

            game.Console.Print(Resources.SavingBlocks + Resources.DottedPause);

            SaveBlocks(root);

            game.Console.Print(Resources.DottedPause + Resources.Done);

            // Only the disk write is guarded: a failure there prints the failure message and
            // returns false, while an exception thrown while building nodes above reaches the
            // caller.
            try
            {
                game.Console.Print(Resources.SavingFile + Resources.DottedPause);
                
                doc.Save(file);

                game.Console.Print(Resources.DottedPause + Resources.SaveSucsessfull);
            }
            catch (Exception)
            {
                game.Console.Print(Resources.DottedPause + Resources.SaveNotSucsessfull);
                return false;
            }

            doc = null;

            return true;
        }

        /// <summary>
        /// Save blocks to the XML document.
        /// </summary>
        /// <param name="root">Root XML node</param>
        private void SaveBlocks(XmlNode root)
        {
            // An empty value makes CreateNode leave the container element without text, so it
            // holds only block children.
            XmlNode blocks = CreateNode(root, Resources.XML_blocks, String.Empty);

            // Scans row by row with x changing fastest: on a 2 by 2 map the cells are visited
            // (0,0), (1,0), (0,1), (1,1). Cells with no block are skipped, so the file lists only
            // occupied cells with their grid coordinates.
            for (int j = 0; j <= map.MapHeight - 1; j++)
            {
                for (int i = 0; i <= map.MapWidth - 1; i++)
                {
                    Block block = map.GetBlock(i, j);

                    if (block != null)
                    {
                        XmlNode thisBlock = CreateNode(blocks, Resources.XML_block, String.Empty);
                        // Every written block gets the type Platform, whatever the block itself
                        // holds.
                        CreateNode(thisBlock, Resources.XML_type, "Platform");
                        CreateNode(thisBlock, Resources.XML_x, i.ToString());
                        CreateNode(thisBlock, Resources.XML_y, j.ToString());
                        CreateNode(thisBlock, Resources.XML_sourceleft, block.SourceLeft.ToString());
                        CreateNode(thisBlock, Resources.XML_sourcetop, block.SourceTop.ToString());
                        CreateNode(thisBlock, Resources.XML_sourcewidth, block.SourceWidth.ToString());
                        CreateNode(thisBlock, Resources.XML_sourceheight, block.SourceHeight.ToString());
                        CreateNode(thisBlock, Resources.XML_texture, block.TextureName);
                    }
                }
            }
        }

        /// <summary>
        /// Save textures to the XML document.
        /// </summary>
        /// <param name="root">Root XML node</param>
        private void SaveTextures(XmlNode root)
        {
            XmlNode textures = CreateNode(root, Resources.XML_textures, String.Empty);

            // Textures are read from game.CurrentMap, not from the map field; each entry writes
            // its name and source file.
            foreach (string s in game.CurrentMap.Textures.Keys)
            {
                TextureInfo tex = game.CurrentMap.Textures[s];

                XmlNode t = CreateNode(textures, Resources.XML_texture, String.Empty);
                CreateNode(t, Resources.XML_name, tex.TextureName);
                CreateNode(t, Resources.XML_file, tex.SourceFile);
            }
        }

        /// <summary>
        /// Safley create a new XML node.
        /// </summary>
        /// <param name="parent">Parent Node</param>
        /// <param name="name">Node name</param>
        /// <param name="value">Inner value</param>
        /// <returns>XmlNode that was created</returns>
        private XmlNode CreateNode(XmlNode parent, string name, string value)
        {
            XmlElement newNode = parent.OwnerDocument.CreateElement(name);
            // An empty value yields an element with no text child; any other value becomes its
            // text.
            if (value != String.Empty)
                newNode.AppendChild(parent.OwnerDocument.CreateTextNode(value));
            parent.AppendChild(newNode);

            return newNode;
        }
    }
}
