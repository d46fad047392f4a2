/*
 * Static helpers for the game: stashing, clearing, restoring and hiding the game's components;
 * building GUI widgets from an embedded resource; and small parsing and math routines.
 * CreateWidget drives the widget path in a fixed order. It loads every widget in the resource,
 * picks one by name, gives it and its children the game's texture callback, and reads each
 * widget's Data markup into texture name, source rectangle, color, text, script and alignment.
 * Only then does it initialize the widget. Because setting a texture name only marks the texture
 * as stale, the texture itself is fetched through the callback on the widget's next Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Xml;
using Zider.Classes;
using xFripperyXNA;
using Microsoft.Xna.Framework.Graphics;
using System.Reflection;
using Nuclex.Fonts;
using Zider.Properties;

namespace Zider
{
    /// <summary>
    /// A helper class for game code
    /// </summary>
    public static class Helpers
    {
        //Exit codes
        public const int EXITCODE_BadDefaultFont = -1;

        /// <summary>
        /// Returns the given rectangle, but with the equal x and y values, such that x+(width/2)=the original x value and y+(height/2)=the original y value
        /// </summary>
        /// <param name="r"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Rectangle CenterRectangle(Rectangle r, int x, int y)
        {
            // Integer division rounds half sizes down: r of 10x6 centred on (50, 40) gives (45,
            // 37, 10, 6), and a width of 5 moves x back by 2.
            return new Rectangle(x - (r.Width / 2), y - (r.Height / 2), r.Width, r.Height);
        }

        public static T FindComponent<T>(GameComponentCollection Items) where T:Microsoft.Xna.Framework.IGameComponent
        {
            // The match is on the exact runtime type, so a subclass of T is not found; with no
            // match the result is default(T), which is null for class types.
            for (int i = 0; i <= Items.Count - 1; ++i)
            {
                if (Items[i].GetType() == typeof(T))
                {
                    return (T)Items[i];
                }
            }
            return default(T);
        }

        /// <summary>
        /// Copies the components without clearing the collection.
        /// </summary>
        public static List<Microsoft.Xna.Framework.IGameComponent> HoldComponents(ZiderGame game)
        {
            return HoldComponents(game, false);
        }

        public static List<DrawableGameComponent> SetVisibleComponents(ZiderGame game, bool value)
        {
            List<DrawableGameComponent> drawables = new List<DrawableGameComponent>();
            // Every drawable component is changed, and the list returned holds just those, so a
            // caller can later reset the same set.
            for (int i = 0; i <= game.Components.Count - 1; ++i)
            {
                object component = game.Components[i];
                if(component is DrawableGameComponent)
                {
                    DrawableGameComponent d = (DrawableGameComponent)component;
                    drawables.Add(d);
                    d.Visible = value;
                }
            }
            return drawables;
        }

        /// <summary>
        /// Copies all the game's components to a List<IGameComponent> and returns it
        /// </summary>
        /// <param name="game"></param>
        /// <returns></returns>
        public static List<IGameComponent> HoldComponents(ZiderGame game, bool clear)
        {
            List<IGameComponent> items = new List<IGameComponent>();
            for (int i = 0; i <= game.Components.Count - 1; ++i)
            {
                items.Add(game.Components[i]);
            }
            // Clearing happens after the copy, so the returned list holds everything that was
            // removed; RestoreComponents adds it back.
            if (clear) game.Components.Clear();
            return items;
        }

        /// <summary>
        /// Restores the given list of IGameComponents into the game's component collection
        /// This will bypass checks that ensure there are no dublicate types
        /// </summary>
        /// <param name="game"></param>
        /// <param name="items"></param>
        public static void RestoreComponents(ZiderGame game, List<IGameComponent> items)
        {
            // A null list is a no-op; items are appended after whatever the collection holds now,
            // in list order.
            if (items == null) return;
            for (int i = 0; i <= items.Count - 1; ++i)
            {
                game.Components.Add(items[i]);
            }
        }

        /// <summary>
        /// Loads the widget that has the Name property set to the given name from the given embedded resource
        /// </summary>
        /// <param name="file">The embedded resource to load the widgets from</param>
        /// <param name="name">The name to search for</param>
        /// <returns>The first widget that has the Name property set to the given name</returns>
        public static GUIWidget CreateWidget(ZiderGame ed, string file, string name)
        {
            return CreateWidget<GUIWidget>(ed, file, name);
        }

        public static T CreateWidget<T>(ZiderGame ed, string file, string name) where T:GUIWidget,new()
        {
            // The resource is looked up in the assembly running this code, so file must be a
            // manifest resource name of that assembly.
            Assembly assy = Assembly.GetExecutingAssembly();
            List<T> widgets = GUIReader.Load<T>(assy.GetManifestResourceStream(file));
            T widget = null;
            // String.Compare is case-sensitive here, and the first widget in load order with an
            // equal name wins, so duplicates after it are ignored.
            foreach(T c in widgets)
                if (String.Compare(c.Name, name) == 0)
                {
                    widget = c;
                    break;
                }
            if (widget == null)
                throw new NullReferenceException(Resources.CouldNotFindWidget.Replace(Resources.RKEY, name)+"\n"+Resources.SourceFile + file);
            // The callback goes on the whole tree before ExtractData sets texture names, so every
            // widget can fetch its texture on its first Update.
            SetGetTextureCallback(ed.GetGUITexture, widget, true);
            ExtractData(widget, true, file);
            // Initilize comes last and rejects a null game with ArgumentNullException.
            widget.Initilize(ed);
            return widget;
        }

        public static void SetGetTextureCallback(GetTexture gt, GUIWidget c, bool children)
        {
            c.GetTexture = gt;
            if (children)
            {
                foreach (GUIWidget child in c.Children)
                {
                    // Recursion carries the same flag down, so true covers the entire subtree.
                    SetGetTextureCallback(gt, child, children);
                }
            }
        }

        public static void ExtractData(GUIWidget c, bool children)
        {
            ExtractData(c, children, string.Empty);
        }

        /// <summary>
        /// Processes the control's Data property in order to retreive the texture, etc values required by XNAControl Extension
        /// </summary>
        /// <param name="c"></param>
        /// <param name="children">If true this will also extract the data for all children Controls</param>
        public static void ExtractData(GUIWidget c, bool children, string sourceFile)
        {
            XmlDocument doc = new XmlDocument();
            // Data holds a run of sibling elements with no single root, so it is wrapped in a data
            // element to make it parse as one document; markup that is not well formed throws
            // here.
            doc.LoadXml("<data>" + c.Data + "</data>");
            XmlNode node = doc.DocumentElement.SelectSingleNode(Resources.XML_texture);
            // Assigning an equal name is skipped, so the name handlers do not run and the texture
            // is not marked for a reload when nothing changed.
            if (node != null && node.InnerText != c.TextureName)
            {
                c.TextureName = node.InnerText;
            }
            // The rectangle starts from the widget's current value, and each element present
            // replaces only its own field; absent elements leave that field as it was.
            Rectangle source = c.SourceRectangle;
            node = doc.DocumentElement.SelectSingleNode(Resources.XML_sourceleft);
            if (node != null && !(int.TryParse(node.InnerText, out source.X)))
            {

            }
            node = doc.DocumentElement.SelectSingleNode(Resources.XML_sourcetop);
            if (node != null && !(int.TryParse(node.InnerText, out source.Y)))
            {

            }
            node = doc.DocumentElement.SelectSingleNode(Resources.XML_sourcewidth);
            if (node != null && !(int.TryParse(node.InnerText, out source.Width)))
            {

            }
            node = doc.DocumentElement.SelectSingleNode(Resources.XML_sourceheight);
            if (node != null && !(int.TryParse(node.InnerText, out source.Height)))
            {

            }
            c.SourceRectangle = source;

            node = doc.DocumentElement.SelectSingleNode(Resources.XML_color);
            if (node != null)
            {
                Microsoft.Xna.Framework.Graphics.Color clr = c.Color;
                // The color is applied only when ParseColor succeeds, otherwise the existing color
                // stays.
                if (ParseColor(node, out clr))
                    c.Color = clr;
            }
            node = doc.DocumentElement.SelectSingleNode(Resources.XML_text);
            if (node != null)
                c.Text = node.InnerText;

            // This runs for every widget, and ProcessScript clears the script first, so a widget
            // whose Data has no script ends up with an empty script.
            ProcessScript(c.Script, sourceFile, doc.DocumentElement, true);

            node = doc.DocumentElement.SelectSingleNode(Resources.XML_textalignment);
            if (node != null)
            {
                TextAlignment algn = TextAlignment.Center | TextAlignment.Top;
                try
                {
                    // The name match ignores case, and since the enum is used as flags, a comma
                    // list such as "Center, Top" also parses; any unparsable value throws
                    // InvalidDataException.
                    algn = (TextAlignment)(Enum.Parse(typeof(TextAlignment), node.InnerText, true));
                }
                catch (Exception)
                {
                    throw new InvalidDataException();
                }
                c.TextAlignment = algn;
            }
            

            doc = null;
            if (children)
            {
                foreach (GUIWidget child in c.Children)
                {
                    ExtractData(child, children, sourceFile);
                }
            }
        }

        public static void ProcessScript(System.Collections.Specialized.StringCollection script, string sourceFile, XmlNode parent, bool optimize)
        {
            XmlNode node = parent.SelectSingleNode(Zider.Properties.Resources.XML_scriptfile);
            string[] items = null;
            if (node != null)
            {
                string file = node.InnerText;
                // Example: sourceFile "ui/menu.xml" and file "menu.txt" resolve to the full path
                // of "ui/menu.txt".
                if (!System.IO.Path.IsPathRooted(file))
                {
                    // With no source file there is no folder, and the path stays relative to the
                    // current directory.
                    string sourcedirectory = System.IO.Path.GetDirectoryName(sourceFile);
                    file = System.IO.Path.Combine(sourcedirectory ?? string.Empty, file);
                    file = System.IO.Path.GetFullPath(file);
                }
                // A script file takes precedence over inline script; reading it throws if the file
                // cannot be read.
                items = System.IO.File.ReadAllLines(file);
            }
            else
            {
                node = parent.SelectSingleNode(Zider.Properties.Resources.XML_script);
                if (node != null)
                    items = node.InnerText.Split(new String[1]{"\n"}, StringSplitOptions.RemoveEmptyEntries);
            }
            // The collection is filled in place, so the widget keeps the same collection instance.
            script.Clear();
            if (items != null)
                script.AddRange(items);
            if (optimize) OptimizeScript(script);
        }

        private static void OptimizeScript(System.Collections.Specialized.StringCollection script)
        {
            // The index only moves when a line is kept, because RemoveAt shifts the next line into
            // slot i; for example, three lines with the first blank end as two lines at indexes 0
            // and 1.
            for (int i = 0; i <= script.Count - 1; )
            {
                if (script[i].StartsWith(Zider.Properties.Resources.ScriptComment))
                {
                    script.RemoveAt(i);
                }
                else if (script[i].Trim() == string.Empty)
                    script.RemoveAt(i);
                else
                {
                    // Only leading whitespace is removed; the rest of the line is kept as is.
                    script[i] = script[i].TrimStart();
                    ++i;
                }
            }
        }

        private static bool ParseColor(XmlNode node, out Microsoft.Xna.Framework.Graphics.Color c)
        {
            // c is set to White first so it is defined on every return, including the false ones.
            c = Microsoft.Xna.Framework.Graphics.Color.White;
            XmlNode red = node.Attributes.GetNamedItem(Resources.XML_r);
            XmlNode green = node.Attributes.GetNamedItem(Resources.XML_g);
            XmlNode blue = node.Attributes.GetNamedItem(Resources.XML_b);
            XmlNode alpha = node.Attributes.GetNamedItem(Resources.XML_a);
            // Each channel that has no attribute defaults to 255: only r="10" gives (10, 255, 255,
            // 255).
            byte br = byte.MaxValue;
            byte bg = byte.MaxValue;
            byte bb = byte.MaxValue;
            byte ba = byte.MaxValue;
            // An unparsable red, green or blue value, such as "300" or "x", makes the parse fail
            // and the caller keeps its old color.
            if (red != null && !(byte.TryParse(red.InnerText, out br)))
                return false;
            if (green != null && !(byte.TryParse(green.InnerText, out bg)))
                return false;
            if (blue != null && !(byte.TryParse(blue.InnerText, out bb)))
                return false;
            if (alpha != null && !(byte.TryParse(alpha.InnerText, out ba)))
            { }//Might just be missing. This is ok
            c = new Microsoft.Xna.Framework.Graphics.Color(br, bg, bb, ba);
            return true;
        }

        /// <summary>
        /// Returns the text between the first opening tag and the next "&lt;", or the end of the
        /// data. For example, "&lt;a&gt;5&lt;/a&gt;" with e "a" gives "5". There is no closing tag
        /// check.
        /// </summary>
        public static string ExtractData(string data, string e)
        {
            string s = "<"+e+">";
            // With no opening tag the result is an empty string, not null.
            if (data.IndexOf(s) != -1)
            {
                data = data.Substring(data.IndexOf(s) + s.Length);
                data = data.Substring(0, data.IndexOf("<") != -1 ? data.IndexOf("<") : data.Length);
                return data;
            }
            else
                return string.Empty;
        }

        public static Dictionary<string, string> ExtractParameterData(string data, string e)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            string s = "<" + e;
            // The result is null when the element is absent, and an empty dictionary when it is
            // present with no attributes; a repeated key makes Dictionary.Add throw.
            if (data.IndexOf(s) != -1)
            {
                data = data.Substring(data.IndexOf(s) + s.Length);
                // For example, "<img src=\"x\" w=\"4\"/>" with e "img" gives src = x and w = 4.
                // Parsing stops at the first key without a quoted value. With no ">", the rest of
                // the data is read.
                data = data.Substring(0, data.IndexOf(">") != -1 ? data.IndexOf(">") : data.Length).Trim();
                // A trailing "/" from a self-closing tag is dropped so it is not read as part of a
                // key.
                if (data.EndsWith("/")) data = data.Remove(data.Length - 1).Trim();
                while (data.Trim() != string.Empty)
                {
                    int i = data.IndexOf("=");
                    if (i != -1)
                    {
                        string key = data.Substring(0, i).Trim();
                        data = data.Substring(i + 1);
                        i = data.IndexOf("\"");
                        if (i != -1)
                        {
                            int endi = data.IndexOf("\"", i + 1);
                            if (endi != -1)
                            {
                                string value = data.Substring(i + 1, endi - (i + 1)).Trim();
                                data = data.Substring(endi + 1);
                                d.Add(key, value);
                            }
                            else break;
                        }
                        else break;
                    }
                    else break;
                }
                return d;
            }
            else return null;
        }

        /// <summary>
        /// Only the listed layout and markup properties are set; texture, color, text, alignment
        /// and the texture callback stay at their defaults, so no texture is loaded until a
        /// callback is set.
        /// </summary>
        public static GUIWidget ConvertToWidget(Control c)
        {
            GUIWidget g = new GUIWidget();
            g.Anchor = c.Anchor;
            g.Bounds = c.Bounds;
            g.Children = c.Children;
            g.Data = c.Data;
            g.Name = c.Name;
            g.Parent = c.Parent;
            g.Visible = c.Visible;
            return g;
        }

        public static Block CreateBlock(BlockType type, Rectangle source, string tex)
        {
            Block b;
            // Platform is the only type handled; any other value throws InvalidDataException.
            switch (type)
            {
                case BlockType.Platform:
                    b = new Platform();
                    break;
                default:
                    throw new InvalidDataException(Resources.InvalidBlockType);
            }
            b.SourceRectangle = source;
            b.TextureName = tex;
            return b;
        }

        /// <summary>
        /// Rotates vector by quat using v + 2w(q x v) + 2(q x (q x v)), which is a rotation only
        /// for a unit quaternion; the identity quaternion gives both cross products zero and
        /// returns vector unchanged.
        /// </summary>
        public static Vector3 Vec3QuatMultiply(Quaternion quat, Vector3 vector)
        {
            Vector3 uv, quatVector = new Vector3(quat.X, quat.Y, quat.Z);
            Vector3.Cross(ref quatVector, ref vector, out uv);
            Vector3 uuv;
            Vector3.Cross(ref quatVector, ref uv, out uuv);
            // Example: 90 degrees about Z, quat (0, 0, 0.7071, 0.7071) and vector (1, 0, 0), give
            // uv (0, 1, 0) and uuv (-1, 0, 0), so the result is (0, 1, 0).
            uv *= (2.0f * quat.W);
            uuv *= 2.0f;

            return vector + uv + uuv;
        }

    }
}
