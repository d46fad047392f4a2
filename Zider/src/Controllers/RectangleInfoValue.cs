/*
 * Reads and writes one edge or size of a RectangleInfo's rect as a float controller value, with
 * the SourceValue passed at construction choosing which one. The source cannot change afterwards,
 * but the RectangleInfo can be swapped through the property.
 */
using System;
using Axiom.Controllers;
using Zider.Components;

namespace Zider.Controllers
{
    /// <summary>
    /// Represents a value based on a property of a RectangleInfo structure.
    /// </summary>
    public class RectangleInfoValue : IControllerValue
    {
        /// <summary>
        /// Represents the source value from a rectangle info class.
        /// </summary>
        public enum SourceValue { Left, Top, Width, Height };

        private RectangleRenderer.RectangleInfo rectInfo;
        private SourceValue source;

        public SourceValue Source
        {
            get
            {
                return source;
            }
        }

        public RectangleRenderer.RectangleInfo RectangleInfo
        {
            get
            {
                return rectInfo;
            }
            set
            {
                rectInfo = value;
            }
        }

        /// <summary>
        /// Instantiates a new instance of the RectangleInfoValue class.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="s"></param>
        public RectangleInfoValue( RectangleRenderer.RectangleInfo r, SourceValue s)
        {
            source = s;
            rectInfo = r;
        }

        public float Value
        {
            get
            {
                switch (source)
                {
                    case SourceValue.Left:
                        // Left and Top equal the rect's X and Y, so reading them gives the
                        // position.
                        return rectInfo.rect.Left;
                    case SourceValue.Top:
                        return rectInfo.rect.Top;
                    case SourceValue.Width:
                        return rectInfo.rect.Width;
                    case SourceValue.Height:
                        return rectInfo.rect.Height;
                    default:
                        // Reached only with a source cast from a number outside the four enum
                        // members. The setter ignores such a source instead of throwing.
                        throw new Exception();
                }
            }
            set
            {
                switch (source)
                {
                    case SourceValue.Left:
                        // Writing Left or Top sets X or Y, so the rect moves without changing
                        // Width or Height. Every write is truncated toward zero; for example, 12.9
                        // becomes 12 and -0.5 becomes 0.
                        rectInfo.rect.X = (int)value;
                        break;
                    case SourceValue.Top:
                        rectInfo.rect.Y = (int)value;
                        break;
                    case SourceValue.Width:
                        rectInfo.rect.Width = (int)value;
                        break;
                    case SourceValue.Height:
                        rectInfo.rect.Height = (int)value;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
