/*
 * A string-keyed dictionary of Camera objects with no behaviour of its own.
 */
using System.Collections.Generic;

namespace Zider.Collections
{
    public class CameraDictionary : Dictionary<string, Camera>
    {
        public CameraDictionary()
        {
        }
    }
}
