/*
 * A dialog widget with two child buttons, each tied to a texture name and a source rectangle for
 * its side. Initilize finds the buttons by name and assigns them through LeftWidget and
 * RightWidget, whose setters hook their Click events. Clicking a button opens one shared
 * TextureSelector, created on the first click, and attaches that side's selection handler. A
 * selection stores the name and rectangle and shows them on the widget, while a cancel drops any
 * pending handlers. SetValue and the accessors change the stored rectangles directly without
 * touching the widgets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using xFripperyXNA;

using Zider.Classes;
using Zider.Commands;
using Zider.Components;
using Zider.Controllers;
using Zider.Dialogs;
using Zider.Interfaces;
using Zider.Properties;

namespace Zider.Dialogs
{
    public class SaveDialog : Zider.Classes.GUIWidget
    {
        #region Fields
        /// <summary>
        /// Child buttons found in Initilize; their Click events drive texture selection for each
        /// side.
        /// </summary>
        private Zider.Classes.GUIWidget leftWidget;
        private Zider.Classes.GUIWidget rightWidget;

        /// <summary>
        /// Chosen texture names; null until a selection is made for that side or a value is set
        /// through the accessors, even though the widgets show NoTexture.
        /// </summary>
        private string leftTexture;
        private string rightTexture;

        /// <summary>
        /// Source rectangles inside the chosen textures; a selection replaces the whole rectangle,
        /// while SetValue replaces one component.
        /// </summary>
        private Rectangle leftRect;
        private Rectangle rightRect;

        /// <summary>
        /// Created on the first button click and reused for both sides, so its Canceled handler is
        /// attached only once.
        /// </summary>
        private TextureSelector ts;
        #endregion

        #region Functions
        /// <summary>
        /// Sets the specified value.
        /// </summary>
        public void SetValue(ButtonTexturesWidgetValue.SourceValue source, int value)
        {
            // Rectangle is a struct field, so assigning a component updates the stored rectangle
            // in place; for example Left_SourceWidth with 32 sets leftRect.Width to 32 and leaves
            // X, Y and Height as they were. The widgets' SourceRectangle is not updated, and
            // unlisted sources fall to the default case and change nothing.
            switch (source)
            {
                case ButtonTexturesWidgetValue.SourceValue.Left_SourceLeft:
                    leftRect.X = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Left_SourceTop:
                    leftRect.Y = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Left_SourceWidth:
                    leftRect.Width = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Left_SourceHeight:
                    leftRect.Height = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Right_SourceLeft:
                    rightRect.X = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Right_SourceTop:
                    rightRect.Y = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Right_SourceWidth:
                    rightRect.Width = value;
                    break;
                case ButtonTexturesWidgetValue.SourceValue.Right_SourceHeight:
                    rightRect.Height = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the  Right mouse button Click event.
        /// </summary>
        private void RightButton_Click(object sender, MouseButtons b, Vector2 pos)
        {
            if ( sender == null )
                return;

            // Only clicks raised with a GUIInput sender act, since its InputManager supplies the
            // engine for the selector and the texture lookup.
            if (sender is GUIInput)
            {
                GUIInput input = (GUIInput)sender;

                // On the first click from either button the selector is built, and both widgets
                // receive the engine's texture getter at the same time.
                if (ts == null)
                {
                    ts = new TextureSelector(input.InputManager.Engine);
                    ts.Canceled += new TextureSelector.CanceledEventHandler(TextureSelection_Canceled);

                    leftWidget.GetTexture = new GetTexture(input.InputManager.Engine.GetGameTexture);
                    rightWidget.GetTexture = new GetTexture(input.InputManager.Engine.GetGameTexture);
                }

                // The side handler stays attached until a texture is chosen or the selection is
                // canceled, so the selector's result goes to this side.
                ts.SelectedTexture += new TextureSelector.SelectedTextureEventHandler(Right_SelectedTexture);
                ts.Show();

            }

        }

        /// <summary>
        /// Handles the  Left mouse button Click event.
        /// </summary>
        private void LeftButton_Click(object sender, MouseButtons b, Vector2 pos)
        {
            if (sender == null)
                return;

            if (sender is GUIInput)
            {
                GUIInput input = (GUIInput)sender;

                if (ts == null)
                {
                    ts = new TextureSelector(input.InputManager.Engine);
                    ts.Canceled += new TextureSelector.CanceledEventHandler(TextureSelection_Canceled);

                    leftWidget.GetTexture = new GetTexture(input.InputManager.Engine.GetGameTexture);
                    rightWidget.GetTexture = new GetTexture(input.InputManager.Engine.GetGameTexture);
                }

                ts.SelectedTexture += new TextureSelector.SelectedTextureEventHandler(Left_SelectedTexture);
                ts.Show();

            }
        }

        /// <summary>
        /// Handles the  Texture selection canceled event.
        /// </summary>
        private void TextureSelection_Canceled()
        {
            // Removing with a fresh delegate works because delegates compare by target and method,
            // and removing one that is not attached does nothing, so both sides can be cleared
            // without knowing which was waiting.
            ts.SelectedTexture -= new TextureSelector.SelectedTextureEventHandler(Left_SelectedTexture);
            ts.SelectedTexture -= new TextureSelector.SelectedTextureEventHandler(Right_SelectedTexture);
        }

        /// <summary>
        /// Handles the  Selected texture event.
        /// </summary>
        private void Left_SelectedTexture( string Name, Rectangle sourceRectangle )
        {
            leftTexture = Name;
            leftRect = sourceRectangle;

            // Detaching after one selection keeps a later selection for the right side from also
            // overwriting this side.
            ts.SelectedTexture -= new TextureSelector.SelectedTextureEventHandler(Left_SelectedTexture);

            leftWidget.TextureName = Name;
            leftWidget.SourceRectangle = sourceRectangle;
        }

        /// <summary>
        /// Handles the  Selected texture event.
        /// </summary>
        private void Right_SelectedTexture(string Name, Rectangle sourceRectangle)
        {
            rightTexture = Name;
            rightRect = sourceRectangle;

            // Detaching here keeps a later left-side selection from also changing the right side.
            ts.SelectedTexture -= new TextureSelector.SelectedTextureEventHandler(Right_SelectedTexture);

            rightWidget.TextureName = Name;
            rightWidget.SourceRectangle = sourceRectangle;
        }

        /// <summary>
        /// Initilizes the Dialog
        /// </summary>
        public override void Initilize(ZiderGame game)
        {
            base.Initilize(game);

            // Assigning through the properties instead of the fields hooks each button's Click
            // handler.
            LeftWidget = this.children.FindControl<Zider.Classes.GUIWidget>("leftbutton", true, true);
            RightWidget = this.children.FindControl<Zider.Classes.GUIWidget>("rightbutton", true, true);

            // Only the widgets show NoTexture; the texture name fields stay unset until a
            // selection.
            leftWidget.TextureName = Resources.NoTexture;
            rightWidget.TextureName = Resources.NoTexture;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Gets or sets the rightRect.
        /// </summary>
        public Rectangle RightSourceRectangle
        {
            get { return rightRect; }
            // Setting the rectangle changes only the stored value, not the widget's displayed
            // SourceRectangle.
            set { rightRect = value; }
        }

        /// <summary>
        /// Gets or sets the leftRect.
        /// </summary>
        public Rectangle LeftSourceRectangle
        {
            get { return leftRect; }
            set { leftRect = value; }
        }

        /// <summary>
        /// Gets or sets the name of the rightTexture.
        /// </summary>
        public string RightTexture
        {
            get { return rightTexture; }
            set { rightTexture = value; }
        }

        /// <summary>
        /// Gets or sets the name of the leftTexture.
        /// </summary>
        public string LeftTexture
        {
            get { return leftTexture; }
            set { leftTexture = value; }
        }

        /// <summary>
        /// Gets or sets the leftWidget.
        /// </summary>
        public Zider.Classes.GUIWidget LeftWidget
        {
            get { return leftWidget; }
            set
            {
                // The handler is taken off the old widget first so that widget no longer opens the
                // selector for this dialog; null is accepted and leaves no widget hooked.
                if (leftWidget != null)
                {
                    leftWidget.Click -= new ClickEventHandler(LeftButton_Click);
                }

                leftWidget = value;

                if (leftWidget != null)
                {
                    leftWidget.Click += new ClickEventHandler(LeftButton_Click);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rightWidget.
        /// </summary>
        public Zider.Classes.GUIWidget RightWidget
        {
            get { return rightWidget; }
            set
            {
                // Same handover as LeftWidget, for the right button's Click handler.
                if (rightWidget != null)
                {
                    rightWidget.Click -= new ClickEventHandler(RightButton_Click);
                }

                rightWidget = value;

                if (rightWidget != null)
                {
                    rightWidget.Click += new ClickEventHandler(RightButton_Click);
                }
            }
        }
        #endregion
    }
}
