using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xFrippery;
using BasicEditor.Classes;

namespace BasicEditor
{
    /// <summary>
    /// This class provids various helper functions
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// The error code used when the system fails to load or parse our
        /// default font.
        /// </summary>
        public const int EXITCODE_BadDefaultFont = -1;

        /// <summary>
        /// Loads widgets of type T from the embedded resource named file. Returns the first whose
        /// Name equals name, compared case-sensitively, and throws NullReferenceException when none
        /// does.
        /// </summary>
        public static T CreateWidget<T>(string file, string name)
            where T : GUIWidget, new()
        {
            T item = null;//the item to create
            Assembly myAssembly = Assembly.GetExecutingAssembly();//to load the resource
            List<T> widgets = GUIReader.Load<T>(myAssembly.GetManifestResourceStream(file));

            //loop through the widgets and see if we have the one we need to create.
            foreach (T w in widgets)
            {
                if (String.Compare(w.Name, name) == 0)
                {
                    item = w;
                    break;
                }
            }

            //did we find what we are looking for?
            if (item == null)
            {
                throw new NullReferenceException("No width with the name '" + name + "' could be found in file '" + file + "'.");
            }

            // Texture and source data sit in each widget's raw Data text. They are copied into
            // fields for the whole subtree before Initilize is called.
            ExtractData(item, true);//need to extract certain data from the item
            item.Initilize();

            return item;
        }

        /// <summary>
        /// Extracts the custom data from the given widget and sets it to its proper fields.
        /// A equvalent function does not need to be preformmed on the native Control type.  The Control
        /// type is used to allow the GUIReader to support custom types.  GUIWidget and its derived
        /// types are basiclly just also custom types with xml type elements to extract data from
        /// </summary>
        /// <param name="c">The widget to extract the data for</param>
        /// <param name="children">If children are to also have data extracted</param>
        public static void ExtractData(GUIWidget c, bool children)
        {
            string textureName = string.Empty;//used to hold specific string data

            // do we need to extract texture info?
            if (c.Data.IndexOf("<texture>") != -1)
            {
                // TextureName is replaced only when Data holds a texture tag.
                textureName = Helpers.ExtractData(c.Data, "texture");
                if (textureName != c.TextureName)
                {
                    c.TextureName = textureName;
                }
            }

            // int.TryParse sets its out value to 0 on failure. Any source field missing from Data,
            // or not an integer, therefore becomes 0 rather than keeping its previous value.
            Rectangle r = c.SourceRectangle;

            //grab the source rectangle info if it has any
            if (!int.TryParse(Helpers.ExtractData(c.Data, "sourceleft"), out r.X))
            { }

            if (!int.TryParse(Helpers.ExtractData(c.Data, "sourcetop"), out r.Y))
            { }

            if (!int.TryParse(Helpers.ExtractData(c.Data, "sourcewidth"), out r.Width))
            { }

            if (!int.TryParse(Helpers.ExtractData(c.Data, "sourceheight"), out r.Height))
            { }

            c.SourceRectangle = r;

            //should we be doing the children?
            if (children)
            {//loop through each custom widget and extract the data
                foreach (GUIWidget widget in c.Children)
                {
                    ExtractData(widget, children);
                }
            }
        }

        /// <summary>
        /// Extracts the data from the given element.
        /// Example :
        /// 
        /// <element>content i want to extract</element>
        /// 
        /// so we look for <element> and grab it and get the content by looking for </element>
        /// we then chop the two off, and what's given will be 'content i want to extract'
        /// </summary>
        /// <param name="data">Tthe string we need to extrac the value from.</param>
        /// <param name="e">The element we need its value extracted</param>
        /// <returns></returns>
        public static string ExtractData(string data, string e)
        {
            // Returns the text between the first <e> and the next '<'. "<texture>grass</texture>"
            // gives "grass". If a nested element comes first inside e, the result is empty.
            string element = "<" + e + ">";

            if (data.IndexOf(element) != -1)//the start element was found
            {
                data = data.Substring(data.IndexOf(element) + element.Length);
                data = data.Substring(0, data.IndexOf("<"));
                return data;
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a generic xFripper control to a GUIWidget control
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static GUIWidget ConvertToWidget(Control c)
        {
            // Only layout fields are copied. TextureName and SourceRectangle are left for
            // ExtractData to fill from Data.
            GUIWidget w = new GUIWidget();

            w.Anchor = c.Anchor;
            w.Bounds = c.Bounds;
            w.Children = c.Children;
            w.Data = c.Data;
            w.Name = c.Name;
            w.Parent = c.Parent;
            w.Visible = c.Visible;

            return w;
        }

        /// <summary>
        /// Creates a block class from the given type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="source"></param>
        /// <param name="tex"></param>
        /// <returns></returns>
        public static Block CreateBlock(BlockType type, Rectangle source, Texture2D tex)
        {
            Block b;

            // Only Platform is supported; any other type throws InvalidDataException.
            switch(type)
            {
                case BlockType.Platform:
                    b = new Platform();
                    break;
                default:
                    throw new InvalidDataException("Invalid block type specified.");
            }

            b.SourceRectangle = source;
            b.tex = tex;

            return b;
        }

        /// <summary>
        /// Rotates vector by quat using v + 2w(q × v) + 2(q × (q × v)), where q is the quaternion's
        /// vector part. The result is a pure rotation only for unit quaternions.
        /// </summary>
        public static Vector3 Vec3QuatMultiply(Quaternion quat, Vector3 vector)
        {
            Vector3 uv, uuv;
            Vector3 qvec = new Vector3(quat.X, quat.Y, quat.Z);

            Vector3.Cross(ref qvec, ref vector, out uv);
            Vector3.Cross(ref qvec, ref uv, out uuv);
            uv *= 2.0f * quat.W;
            uuv *= 2.0f;

            return vector + uv + uuv;
        }

        /// <summary>
        /// Creates a VertexBuffer with our special sprite model
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static VertexBuffer CreateVB(GraphicsDevice d)
        {
            VertexBuffer quad = null;

            // A unit quad centred on the origin with corners at ±0.5. The u coordinate runs right
            // to left, so the texture appears mirrored horizontally.
            VertexPositionNormalTexture[] data = new VertexPositionNormalTexture[4]
                    {
                        new VertexPositionNormalTexture(new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, -0.5f, 1f), new Vector2(1f, 1f)),
			            new VertexPositionNormalTexture(new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 1f), new Vector2(0f, 1f)),
			            new VertexPositionNormalTexture(new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 1f), new Vector2(0f, 0f)),
			            new VertexPositionNormalTexture(new Vector3(-0.5f, 0.5f, 0f), new Vector3(-0.5f, 0.5f, 1f), new Vector2(1f, 0f))
                    };

            // The buffer size must match the four vertices written below.
            quad = new VertexBuffer(d, 4 * VertexPositionNormalTexture.SizeInBytes, ResourceUsage.None, ResourceManagementMode.Automatic);
            quad.SetData<VertexPositionNormalTexture>(data);

            return quad;
        }
    }
}
