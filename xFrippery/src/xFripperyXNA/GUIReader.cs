/*
 * Builds lists of controls of type T from XML whose root element must be named xfrippery. Load
 * takes a stream or a file path, and FromStream parses the document. LoadControls turns each
 * top-level control element into a T. LoadControl fills one control from its attributes and child
 * elements, then recurses into nested control elements and links each child to its parent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using System.IO;

namespace xFripperyXNA
{
    public static class GUIReader
    {
        /// <summary>
        /// Any exception, from a wrong root to a bad number, is swallowed and reported as null, so
        /// no partial list reaches the caller.
        /// </summary>
        public static List<T> Load<T>(Stream stream) where T : IControl, new()
        {
            try
            {
                return FromStream<T>(stream);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for an empty name, a missing file or any failure while reading.
        /// </summary>
        public static List<T> Load<T>(string filename) where T : IControl, new()
        {
            try
            {
                return FromFile<T>(filename);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static List<T> FromStream<T>(Stream stream) where T : IControl, new()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources the XML refers to, such as a DTD, are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(stream);

            // The root name check ignores case, so XFrippery or XFRIPPERY also pass.
            if (doc.DocumentElement.Name.ToLower() != "xfrippery")
            {
                throw new InvalidDataException("File does not contain a root elemnet named 'xfrippery'.");
            }
            List<T> controls = LoadControls<T>(doc.DocumentElement);
            doc = null;
            return controls;
        }

        internal static List<T> FromFile<T>(string filename) where T : IControl, new()
        {
            // A null filename passes this check, but File.Exists returns false for null, so it
            // also yields null.
            if (filename == string.Empty)
            {
                return null;
            }

            if (!File.Exists(filename))
            {
                return null;
            }

            StreamReader reader = new StreamReader(filename);
            // The stream is read to the end before Close, so the controls are already built once
            // the file is released; a parse error closes it too.
            List<T> controls;
            try
            {
                controls = FromStream<T>(reader.BaseStream);
            }
            finally
            {
                reader.Close();
            }
            reader = null;
            return controls;
        }

        internal static List<T> LoadControls<T>(XmlNode node) where T : IControl, new()
        {
            List<T> controls = new List<T>();
            T control;

            // Only child elements named control become controls; case is ignored and surrounding
            // spaces are trimmed. Text, comments and other elements are skipped.
            foreach (XmlNode n in node.ChildNodes)
            {
                switch (n.Name.ToLower().Trim())
                {
                    case "control":
                        control = LoadControl<T>(n);
                        if (control != null)
                        {
                            controls.Add(control);
                        }
                        break;
                    default:
                        break;
                }
            }
            return controls;
        }

        /// <summary>
        /// Fills a new T in two passes over the child nodes. The first pass reads anchor, bounds,
        /// position, size and data, and assigns Bounds once. The second pass loads nested control
        /// elements, so a child is attached only after its parent's Bounds is set. Any unparsable
        /// number throws InvalidDataException, which aborts the whole load.
        /// </summary>
        internal static T LoadControl<T>(XmlNode Node) where T : IControl, new()
        {
            T control = new T();
            control.Name = ReadAttribute(Node, "name", string.Empty);
            Rectangle bounds = Rectangle.Empty;
            string val;

            foreach (XmlNode Child in Node.ChildNodes)
            {
                switch (Child.Name.ToLower().Trim())
                {
                    // A missing top or left defaults to true, and a missing right or bottom to
                    // false. Any value other than true, ignoring case and spaces, clears that
                    // side. Example: <anchor right="TRUE"/> gives Top | Left | Right.
                    case "anchor":
                        AnchorStyles top = AnchorStyles.None,
                            left = AnchorStyles.None,
                            right = AnchorStyles.None,
                            bottom = AnchorStyles.None;
                        val = ReadAttribute(Child, "top", "true").Trim().ToLower();
                        top = val == "true" ? AnchorStyles.Top : AnchorStyles.None;
                        val = ReadAttribute(Child, "left", "true").Trim().ToLower();
                        left = val == "true" ? AnchorStyles.Left : AnchorStyles.None;
                        val = ReadAttribute(Child, "right", "false").Trim().ToLower();
                        right = val == "true" ? AnchorStyles.Right : AnchorStyles.None;
                        val = ReadAttribute(Child, "bottom", "false").Trim().ToLower();
                        bottom = val == "true" ? AnchorStyles.Bottom : AnchorStyles.None;
                        control.Anchor = top | left | right | bottom;
                        break;

                    // A missing attribute counts as 0. Later children overwrite earlier ones:
                    // bounds left="5" followed by <left>7</left> leaves X at 7.
                    case "bounds":
                        val = ReadAttribute(Child, "left", "0").Trim().ToLower();
                        if (!int.TryParse(val, out bounds.X))
                        {
                            throw new InvalidDataException("Bounds Left contained invalid data.");
                        }
                        val = ReadAttribute(Child, "top", "0").Trim().ToLower();
                        if (!int.TryParse(val, out bounds.Y))
                        {
                            throw new InvalidDataException("Bounds Top contained invalid data.");
                        }
                        val = ReadAttribute(Child, "width", "0").Trim().ToLower();
                        if (!int.TryParse(val, out bounds.Width))
                        {
                            throw new InvalidDataException("Bounds Width contained invalid data.");
                        }
                        val = ReadAttribute(Child, "height", "0").Trim().ToLower();
                        if (!int.TryParse(val, out bounds.Height))
                        {
                            throw new InvalidDataException("Bounds Height contained invalid data.");
                        }
                        break;
                    case "left":
                        // InnerText is parsed untrimmed, but int.TryParse with its default style
                        // still accepts leading and trailing spaces.
                        if (!int.TryParse(Child.InnerText, out bounds.X))
                        {
                            throw new InvalidDataException("'left' element contained invalid data.");
                        }
                        break;
                    case "top":
                        if (!int.TryParse(Child.InnerText, out bounds.Y))
                        {
                            throw new InvalidDataException("'top' element contained invalid data.");
                        }
                        break;
                    case "width":
                        if (!int.TryParse(Child.InnerText, out bounds.Width))
                        {
                            throw new InvalidDataException("'width' element contained invalid data.");
                        }
                        break;
                    case "height":
                        if (!int.TryParse(Child.InnerText, out bounds.Height))
                        {
                            throw new InvalidDataException("'height' element contained invalid data.");
                        }
                        break;
                    case "data":
                        // Keeps the inner markup as text, nested tags included, without
                        // interpreting it.
                        control.Data = Child.InnerXml;
                        break;
                    default:
                        break;
                }
            }
            // Parts never given stay 0; for example, only <width>10</width> yields (0, 0, 10, 0).
            control.Bounds = bounds;

            foreach (XmlNode Child in Node.ChildNodes)
            {
                switch (Child.Name.ToLower().Trim())
                {
                    case "control":
                        T child = LoadControl<T>(Child);
                        // Parent is set before the child joins Children, and the grandchildren
                        // were already loaded by the recursive call.
                        child.Parent = control;
                        control.Children.Add(child);
                        break;
                    default:
                        break;
                }
            }

            return control;
        }

        /// <summary>
        /// Matches attribute names after trimming and ignoring case, and returns the first match
        /// untrimmed. Falls back to DefaultValue when the node is null or has no such attribute.
        /// </summary>
        internal static string ReadAttribute(XmlNode NX, string Name, string DefaultValue)
        {
            if (NX == null)
            {
                return DefaultValue;
            }

            foreach (XmlAttribute att in NX.Attributes)
            {
                if (att.Name.Trim().ToLower() == Name.Trim().ToLower())
                {
                    return att.Value;
                }
            }
            return DefaultValue;
        }
    }
}
