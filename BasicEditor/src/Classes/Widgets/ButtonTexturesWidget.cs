/*
 * Binds click handling to two child widgets named leftbutton and rightbutton, which are found
 * during Initilize. The LeftWidget and RightWidget setters move the Click subscription from the
 * previous widget to the new one.
 */
using System;
using xFrippery;
using BasicEditor.Classes;
using BasicEditor.Interfaces;
using Microsoft.Xna.Framework;

namespace BasicEditor.Classes.Widgets
{
    public class ButtonTexturesWidget : GUIWidget
    {
        private GUIWidget leftWidget;
        private GUIWidget rightWidget;

        public GUIWidget LeftWidget
        {
            get { return leftWidget; }
            // The old widget is unhooked before the field is replaced, so a swapped-out widget no
            // longer calls Left_Click; a null value is accepted and just leaves no subscription.
            set 
            {
                if (leftWidget != null)
                {
                    leftWidget.Click -= new ClickEventHandler(Left_Click);
                }
                leftWidget = value;
                if(leftWidget != null)
                {
                    leftWidget.Click += new ClickEventHandler(Left_Click);
                }
            }
        }
        public GUIWidget RightWidget
        {
            get { return rightWidget; }
            set 
            {
                if (rightWidget != null)
                {
                    rightWidget.Click -= new ClickEventHandler(Right_Click);
                }
                rightWidget = value;
                if (rightWidget != null)
                {
                    rightWidget.Click += new ClickEventHandler(Right_Click);
                }
            }
        }
        public ButtonTexturesWidget()
        {

        }
        /// <summary>
        /// The lookups go through the property setters so that the Click handlers get attached, and
        /// they run before base.Initilize.
        /// </summary>
        public override void Initilize()
        {
            LeftWidget = children.FindControl<GUIWidget>("leftbutton", true,true);
            RightWidget = children.FindControl<GUIWidget>("rightbutton", true,true);
            base.Initilize();
        }
        private void Right_Click(object sender)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        private void Left_Click(object sender)
        {
            throw new Exception("The method or operation is not implemented.");
        }
       
    }
}
