/*
 * Exposes a map's pixel width or height as a read-only controller value. Value multiplies the
 * map's cell count on the chosen axis by its block size; for example, 20 cells of 32 pixels give
 * 640. Setting Value always throws. After Dispose clears the map, reading Value fails until Map is
 * set again.
 */
using System;
using Axiom.Controllers;
using Zider.Classes;

namespace Zider.Controllers
{
    /// <summary>
    /// Represents a value based on the size of a map.
    /// </summary>
    public class MapSize : IControllerValue, IDisposable
    {
        public enum SourceValue { Width, Height };

        private SourceValue source;
        private Map map;

        /// <summary>
        /// Instantiates a new instance of the MapSize class.
        /// </summary>
        /// <param name="m">The associated map.</param>
        /// <param name="s">The source value.</param>
        public MapSize(Map m, SourceValue s)
        {
            map = m;
            source = s;
        }

        public SourceValue Source
        {
            get
            {
                return source;
            }
        }

        public Map Map
        {
            get
            {
                return map;
            }
            set
            {
                map = value;
            }
        }

        public float Value
        {
            get
            {
                switch (source)
                {
                    case SourceValue.Width:
                        return map.mapWidth * map.blockWidth;
                    case SourceValue.Height:
                        return map.mapHeight * map.blockHeight;
                    default:
                        // Reached only with a source cast from a number outside the two enum
                        // members.
                        throw new Exception();
                }
            }
            set
            {
                throw new NotImplementedException("Setting the map size has not yet been implemented.");
            }
        }

        public void Dispose()
        {
            map = null;
        }
    }
}
