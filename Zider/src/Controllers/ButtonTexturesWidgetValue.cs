/*
 * Exposes one of eight source-rectangle numbers of a ButtonTexturesWidget as the float Value of
 * IControllerValue, so a controller can read and drive it. The enum chooses both the part
 * (LeftWidget or RightWidget) and the field (left, top, width or height). The choice is fixed at
 * construction, but the widget itself can be swapped through ButtonTextureWidget.
 */
using System;
using Axiom.Controllers;
using Zider.Classes.Widgets;
using Xna = Microsoft.Xna.Framework;

namespace Zider.Controllers
{
    public class ButtonTexturesWidgetValue : IControllerValue
    {
        public enum SourceValue
        {
            Left_SourceLeft,
            Left_SourceTop,
            Left_SourceWidth,
            Left_SourceHeight,
            Right_SourceLeft,
            Right_SourceTop,
            Right_SourceWidth,
            Right_SourceHeight
        }

        /// <summary>
        /// Has no setter, so one instance always targets the same field.
        /// </summary>
        private SourceValue source;
        private ButtonTexturesWidget btw;

        public ButtonTexturesWidget ButtonTextureWidget
        {
            get { return btw; }
            set { btw = value; }
        }

        public SourceValue ValueSource
        {
            get { return source; }
        }

        public ButtonTexturesWidgetValue(ButtonTexturesWidget w, SourceValue s)
        {
            this.source = s;
            this.btw = w;
        }

        #region IControllerValue Members

        public float Value
        {
            get
            {
                switch (source)
                {
                    case (SourceValue.Left_SourceLeft):
                        // Integer fields convert to float exactly at these sizes, for example 48
                        // becomes 48.0.
                        return btw.LeftWidget.SourceLeft;
                    case (SourceValue.Left_SourceTop):
                        return btw.LeftWidget.SourceTop;
                    case (SourceValue.Left_SourceWidth):
                        return btw.LeftWidget.SourceWidth;
                    case (SourceValue.Left_SourceHeight):
                        return btw.LeftWidget.SourceHeight;
                    case (SourceValue.Right_SourceLeft):
                        return btw.RightWidget.SourceLeft;
                    case (SourceValue.Right_SourceTop):
                        return btw.RightWidget.SourceTop;
                    case (SourceValue.Right_SourceWidth):
                        return btw.RightWidget.SourceWidth;
                    case (SourceValue.Right_SourceHeight):
                        return btw.RightWidget.SourceHeight;
                    // Reached only for a SourceValue outside the eight named members, such as one
                    // cast from an integer.
                    default: throw new Exception();
                };
            }
            set
            {
                switch (source)
                {
                    case (SourceValue.Left_SourceLeft):
                        // The cast truncates toward zero, so 12.9 is stored as 12 and -0.7 as 0;
                        // fractional controller output is lost on each write.
                        btw.LeftWidget.SourceLeft = (int)value;
                        break;
                    case (SourceValue.Left_SourceTop):
                        btw.LeftWidget.SourceTop = (int)value;
                        break;
                    case (SourceValue.Left_SourceWidth):
                        btw.LeftWidget.SourceWidth = (int)value;
                        break;
                    case (SourceValue.Left_SourceHeight):
                        btw.LeftWidget.SourceHeight = (int)value;
                        break;
                    case (SourceValue.Right_SourceLeft):
                        btw.RightWidget.SourceLeft = (int)value;
                        break;
                    case (SourceValue.Right_SourceTop):
                        btw.RightWidget.SourceTop = (int)value;
                        break;
                    case (SourceValue.Right_SourceWidth):
                        btw.RightWidget.SourceWidth = (int)value;
                        break;
                    case (SourceValue.Right_SourceHeight):
                        btw.RightWidget.SourceHeight = (int)value;
                        break;
                    // As in the getter, only an unnamed SourceValue gets here, and nothing is
                    // written.
                    default: throw new Exception();
                }
            }
        }

        #endregion
    }
}
