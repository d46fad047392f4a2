/*
 * Builds trees of controls from XML whose root element is named xfrippery in any letter case, read
 * from a stream or a file path. Load parses through FromStream or FromFile and turns any
 * exception, such as bad XML, a wrong root or an unparsable number, into a null result.
 * LoadControls picks out the top-level control elements, and LoadControl reads one control's name,
 * anchor, bounds and data, then recurses into nested control elements, setting each child's Parent
 * to its owner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml;

namespace xFrippery
{
    /// <summary>
    /// loads xnagui drawn controls
    /// </summary>
    public static class GUIReader
    {
        /// <summary>
        /// Load a GUI file from a stream.
        /// </summary>
        /// <param name="stream">stream containing the gui data.</param>
        /// <returns>a List(Of T) of the controls read.</returns>
        public static List<T> Load<T>(Stream stream)
            where T: IControl, new()
        {
            List<T> objControls;
            // Every failure inside FromStream, including InvalidDataException from a wrong root or
            // bad bounds, is swallowed here, so callers see only null and no reason.
            try
            {
                objControls = FromStream<T>(stream);
            }
            catch (Exception)
            {
                return null;
            }

            return objControls;
        }

        /// <summary>
        /// Load a GUI file from a file.
        /// </summary>
        /// <param name="filename">file containing the gui data.</param>
        /// <returns>a List(Of T) of the controls read.</returns>
        public static List<T> Load<T>(string filename)
            where T : IControl, new()
        {
            List<T> objControls;
            // Null comes back for an empty or nonexistent path as well as for any exception while
            // reading or parsing, so these cases can't be told apart.
            try
            {
                objControls = FromFile<T>(filename);
            }
            catch (Exception)
            {
                return null;
            }

            return objControls;
        }

        internal static List<T> FromStream<T>(Stream stream)
            where T : IControl, new()
        {
            XmlDocument objDoc = new XmlDocument();
            // With no resolver, the document loads without fetching external DTDs or entities
            // named in the XML.
            objDoc.XmlResolver = null;
            objDoc.Load(stream);

            List<T> objControls = new List<T>();

            // The root name is lowered before comparing, so XFrippery or XFRIPPERY are accepted.
            if (objDoc.DocumentElement.Name.ToLower() != "xfrippery")
            {
                throw new InvalidDataException("File does not contain a root elemnet named 'xfrippery'.");
            }

            objControls = LoadControls<T>(objDoc.DocumentElement);
            objDoc = null;
            return objControls;
        }

        internal static List<T> FromFile<T>(string filename)
            where T : IControl, new()
        {
            // A null path passes this check, but File.Exists returns false for null, so it also
            // ends in null.
            if (filename == string.Empty)
            {
                return null;
            }
            if (!File.Exists(filename))
            {
                return null;
            }

            // The reader is closed whether or not parsing throws.
            StreamReader objReader = new StreamReader(filename);
            List<T> objControls;
            try
            {
                // Parsing reads the underlying stream directly, and closing the reader in finally
                // also closes that stream.
                objControls = FromStream<T>(objReader.BaseStream);
            }
            finally
            {
                objReader.Close();
            }
            objReader = null;
            return objControls;
        }

        internal static List<T> LoadControls<T>(XmlNode node)
            where T : IControl, new()
        {
            List<T> objControls = new List<T>();
            T c;

            foreach (XmlNode n in node.ChildNodes)
            {
                // Only child elements named control, matched after trimming and lowering, become
                // results, in document order; text, comments and other elements are passed over.
                switch (n.Name.ToLower().Trim())
                {
                    case "control":
                        c = LoadControl<T>(n);
                        if (c != null)
                        {
                            objControls.Add(c);
                        }
                        break;

                    default:
                        break;
                }
            }
            return objControls;
        }

        internal static T LoadControl<T>(XmlNode Node)
            where T : IControl, new()
        {
            // A missing name attribute leaves Name as the empty string.
            T c = new T();
            c.Name = ReadAttribute(Node, "name", string.Empty);

            // Bounds start at 0,0,0,0, so any side not given in the XML stays zero.
            Rectangle r = Rectangle.Empty;

            foreach (XmlNode n in Node.ChildNodes)
            {
                switch (n.Name.ToLower().Trim())
                {
                    case "anchor":
                        AnchorStyles AuT, AuL, AuR, AuB;
                        AuT = AnchorStyles.None;
                        AuL = AnchorStyles.None;
                        AuR = AnchorStyles.None;
                        AuB = AnchorStyles.None;

                        // Unset top and left default to anchored, while right and bottom default
                        // to not anchored. Only the text true, in any case, anchors a side, so
                        // right="True" with nothing else gives Top | Left | Right, and top="yes"
                        // drops Top.
                        string sVal = ReadAttribute(n, "top", "true").Trim().ToLower();
                        AuT = sVal == "true" ? AnchorStyles.Top : AnchorStyles.None;
                        sVal = ReadAttribute(n, "left", "true").Trim().ToLower();
                        AuL = sVal == "true" ? AnchorStyles.Left : AnchorStyles.None;
                        sVal = ReadAttribute(n, "right", "false").Trim().ToLower();
                        AuR = sVal == "true" ? AnchorStyles.Right : AnchorStyles.None;
                        sVal = ReadAttribute(n, "bottom", "false").Trim().ToLower();
                        AuB = sVal == "true" ? AnchorStyles.Bottom : AnchorStyles.None;
                        c.Anchor = AuT | AuL | AuR | AuB;
                        break;
                    case "bounds":
                        // A missing attribute reads as 0, but a present value that int.TryParse
                        // rejects throws, which aborts the whole load.
                        string sText = ReadAttribute(n, "left", "0").Trim().ToLower();
                        if (!int.TryParse(sText, out r.X))
                        {
                            throw new InvalidDataException("Bounds Left contained invalid data.");
                        }

                        sText = ReadAttribute(n, "top", "0").Trim().ToLower();
                        if (!int.TryParse(sText, out r.Y))
                        {
                            throw new InvalidDataException("Bounds Top contained invalid data.");
                        }

                        sText = ReadAttribute(n, "width", "0").Trim().ToLower();
                        if (!int.TryParse(sText, out r.Width))
                        {
                            throw new InvalidDataException("Bounds Width contained invalid data.");
                        }

                        sText = ReadAttribute(n, "height", "0").Trim().ToLower();
                        if (!int.TryParse(sText, out r.Height))
                        {
                            throw new InvalidDataException("Bounds Height contained invalid data.");
                        }

                        break;
                    // Children are read in document order and each writes one field of r, so a
                    // later left element overrides an earlier bounds left: bounds left="5"
                    // followed by a left element holding 10 gives X = 10.
                    case "left":
                        if (!int.TryParse(n.InnerText, out r.X))
                        {
                            throw new InvalidDataException("'left' element contained invalid data.");
                        }

                        break;
                    case "top":
                        if (!int.TryParse(n.InnerText, out r.Y))
                        {
                            throw new InvalidDataException("'top' element contained invalid data.");
                        }

                        break;
                    case "width":
                        if (!int.TryParse(n.InnerText, out r.Width))
                        {
                            throw new InvalidDataException("'width' element contained invalid data.");
                        }

                        break;
                    case "height":
                        if (!int.TryParse(n.InnerText, out r.Height))
                        {
                            throw new InvalidDataException("'height' element contained invalid data.");
                        }

                        break;
                    case "data":
                        // The inner XML is stored unparsed for the control type to interpret.
                        c.Data = n.InnerXml;
                        break;
                    default:
                        break;
                }
            }

            // Bounds are set once, after every property child is read, so the setter sees the
            // final rectangle rather than partial edits.
            c.Bounds = r;

            // Nested controls are loaded in a second pass, after the parent's name, anchor, data
            // and bounds are in place. The recursion has no depth limit, and a failure in any
            // descendant aborts the load.
            foreach (XmlNode n in Node.ChildNodes)
            {
                switch (n.Name.ToLower().Trim())
                {
                    case "control":
                        T ctrlLoaded = LoadControl<T>(n);
                        // The child is linked both ways, through Parent on the child and an entry
                        // in the owner's Children, which must already be non-null on a newly
                        // constructed T.
                        ctrlLoaded.Parent = c;
                        c.Children.Add(ctrlLoaded);
                        break;

                    default:
                        break;
                }
            }

            return c;
        }

        internal static string ReadAttribute(XmlNode NX, string Name, string DefaultValue)
        {
            if (NX == null)
            {
                return DefaultValue;
            }

            // Attribute names match after trimming and lowering both sides, and the first match
            // wins when several differ only in case or spacing.
            foreach (XmlAttribute a in NX.Attributes)
            {
                if (a.Name.Trim().ToLower() == Name.Trim().ToLower())
                {
                    // The value comes back untrimmed; the anchor and bounds reading trim it, while
                    // the name is kept as written.
                    return a.Value;
                }
            }

            return DefaultValue;
        }
    }
}
