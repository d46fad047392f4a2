using System.Collections.Generic;
using Zider.Components;

namespace Zider.Collections
{
    /// <summary>
    /// Represents a collection of RectangleInfo (2D Rectangle wrappers) that can be accessed by a key.
    /// </summary>
    public class RectangleDictionary : Dictionary<string, Zider.Components.RectangleRenderer.RectangleInfo>
    {
        /// <summary>
        /// Instantiates a new instance of the RectangleDictionary class.
        /// </summary>
        public RectangleDictionary() : base()
        {

        }
    }
}
