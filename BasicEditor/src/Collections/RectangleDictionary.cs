/*
 * Names a Dictionary keyed by string whose values are RectangleRenderer.RectangleInfo, and adds
 * nothing to the base behaviour.
 */
using System;
using System.Collections.Generic;

namespace BasicEditor.Collections
{
    public class RectangleDictionary : Dictionary<String,BasicEditor.Components.RectangleRenderer.RectangleInfo>
    {
        public RectangleDictionary()
            : base()
        { 
        }

    }
}
