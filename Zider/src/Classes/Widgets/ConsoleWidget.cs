/*
 * Two GUI widget helpers. ConsoleWidget hooks the mouse events of its child named "center" during
 * initialization and, while the left button is held, copies the pointer position into Offset.
 * ButtonTexturesWidget wraps an existing widget that contains "leftbutton" and "rightbutton"
 * children. Both buttons start on the game's placeholder texture. A right-click resets a button to
 * that texture, and any other click opens one shared TextureSelector whose choice is written into
 * the button clicked. The selection handlers are added on each click and removed again when a
 * texture is chosen or the dialog is canceled.
 */
using System;
using Xna = Microsoft.Xna.Framework;
using xFripperyXNA;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Zider.Properties;
using Zider.Collections;
using Zider.Commands;
using Zider.Controllers;
using Axiom.Controllers;

namespace Zider.Classes.Widgets
{
    /// <summary>
    /// Tracks a drag over the "center" child in Offset. Its handlers only record positions; nothing
    /// in this class moves the widget itself.
    /// </summary>
    public class ConsoleWidget : GUIWidget
    {
        private GUIWidget centerWidget;
        private bool mouseIsDown = false;
        /// <summary>
        /// Last pointer position reported during a left-button press or drag, in the coordinates
        /// the mouse events pass.
        /// </summary>
        private Vector2 offset;

        public Vector2 Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        public override void Initilize( ZiderGame game )
        {
            base.Initilize( game );
            // The drag handlers are attached only here, so Initilize must run before any drag is
            // tracked. Calling it again adds a second set of handlers.
            centerWidget = children.FindControl<GUIWidget>( "center", true, true );
            centerWidget.MouseDown += new MouseDownEventHandler( Mouse_Down );
            centerWidget.MouseMove += new MouseMoveEventHandler( Mouse_Move );
            centerWidget.MouseUp += new MouseUpEventHandler( Mouse_Up );
        }

        private void Mouse_Down( object sender, MouseButtons b, Vector2 pos )
        {
            switch(b)
            {
                case MouseButtons.Left:
                    // offset + (pos - offset) equals pos, so this sets Offset to the press
                    // position. For example, offset (10,10) and pos (40,25) give (40,25).
                    offset += pos - offset;
                    mouseIsDown = true;
                    break;
            }
        }

        private void Mouse_Move( object sender, MouseButtons b, Vector2 pos )
        {
            switch ( b )
            {
                case MouseButtons.Left:
                    if ( mouseIsDown )
                    {
                        // Same assignment as on press, so Offset follows the pointer only between
                        // a left press and its release. Moves reported with any other button are
                        // ignored.
                        offset += pos - offset;
                    }
                    break;
            }
        }

        private void Mouse_Up( object sender, MouseButtons b, Vector2 pos )
        {
            switch ( b )
            {
                case MouseButtons.Left:
                    // Only a left release ends the drag; releases of other buttons leave it
                    // running.
                    mouseIsDown = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Contains logic for a set of buttons that swap textures.
    /// </summary>
    public class ButtonTexturesWidget : Interfaces.IDesktopComponent
    {
        /// <summary>
        /// The wrapped widget; position, size, Update and Draw all pass straight through to it.
        /// </summary>
        private GUIWidget widget;
        private GUIWidget leftWidget;
        private GUIWidget rightWidget;
        /// <summary>
        /// Created on the first click that is not a right-click and reused after that, so its
        /// Canceled handler is attached once.
        /// </summary>
        private Components.TextureSelector textureSelector;

        /// <summary>
        /// Gets or sets the X position of the Widget.
        /// </summary>
        public int Left
        {
            get
            {
                return widget.Left;
            }
            set
            {
                widget.Left = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y position of Widget.
        /// </summary>
        public int Top
        {
            get
            {
                return widget.Top;
            }
            set
            {
                widget.Top = value;
            }
        }

        public int Width
        {
            get
            {
                return widget.Width;
            }
            set
            {
                widget.Width = value;
            }
        }

        public int Height
        {
            get
            {
                return widget.Height;
            }
            set
            {
                widget.Height = value;
            }
        }

        public GUIWidget Widget
        {
            get
            {
                return widget;
            }
        }

        public Rectangle RightSourceRectangle
        {
            get
            {
                return rightWidget.SourceRectangle;
            }
            set
            {
                rightWidget.SourceRectangle = value;
            }
        }

        public Rectangle LeftSourceRectangle
        {
            get
            {
                return leftWidget.SourceRectangle;
            }
            set
            {
                leftWidget.SourceRectangle = value;
            }
        }

        public string RightTexture
        {
            get
            {
                return rightWidget.TextureName;
            }
            set
            {
                rightWidget.TextureName = value;
            }
        }

        public string LeftTexture
        {
            get
            {
                return leftWidget.TextureName;
            }
            set
            {
                leftWidget.TextureName = value;
            }
        }

        public GUIWidget LeftWidget
        {
            get
            {
                return leftWidget;
            }
            set
            {
                // The Click handler moves from the old widget to the new one, so only the widget
                // currently held fires LeftButton_Click. Removing with a fresh delegate works
                // because delegates with the same target and method compare equal.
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

        public GUIWidget RightWidget
        {
            get
            {
                return rightWidget;
            }
            set
            {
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

        /// <summary>
        /// Instantiates a new instance of the ButtonTexturesWidget class.
        /// </summary>
        /// <param name="w"></param>
        public ButtonTexturesWidget(GUIWidget w)
        {
            if (w == null)
                throw new ArgumentNullException("w");
            widget = w;
            // The buttons are assigned through the properties rather than the fields, so their
            // Click events are hooked to the handlers.
            LeftWidget = widget.Children.FindControl<GUIWidget>("leftbutton", true, true);
            RightWidget = widget.Children.FindControl<GUIWidget>("rightbutton", true, true);
            // Both buttons begin on the GUI placeholder, shown whole, because the source rectangle
            // covers the texture's full size. The empty TextureName matches what a right-click
            // sets. The lookup needs the entry that ZiderGame.LoadGraphicsContent adds, so this
            // constructor must run after that method.
            Texture2D t = widget.Game.guiTextures[Resources.NoTexture].Texture;
            leftWidget.TextureName = string.Empty;
            rightWidget.TextureName = string.Empty;
            rightWidget.SourceRectangle = new Rectangle(0, 0, t.Width, t.Height);
            leftWidget.SourceRectangle = new Rectangle(0, 0, t.Width, t.Height);
            leftWidget.Texture = t;
            rightWidget.Texture = t;
        }

        private void RightButton_Click( object sender, MouseButtons b, Vector2 pos )
        {
            if (sender == null)
                return;

            // Clicks are acted on only when the sender is a GUIInput; any other sender does
            // nothing.
            if ( sender is GUIInput )
            {
                switch ( b )
                {
                    // A right-click returns the button to the placeholder, the same state the
                    // constructor sets.
                    case MouseButtons.Right:
                        {
                            Texture2D t = widget.Game.guiTextures[Resources.NoTexture].Texture;
                            rightWidget.SourceRectangle = new Rectangle(0, 0, t.Width, t.Height);
                            rightWidget.TextureName = string.Empty;
                            rightWidget.Texture = t;
                        }
                        break;
                    default:
                        // The first use creates the selector and points both buttons' GetTexture
                        // at ZiderGame.GetGameTexture. From then on, chosen names resolve against
                        // CurrentMap.Textures rather than the GUI set.
                        if ( textureSelector == null )
                        {
                            textureSelector = new Zider.Components.TextureSelector( widget.Game );
                            textureSelector.Canceled += new Zider.Components.TextureSelector.CanceledEventHandler(TextureSelection_Canceled);
                            leftWidget.GetTexture = new GetTexture( widget.Game.GetGameTexture );
                            rightWidget.GetTexture = new GetTexture( widget.Game.GetGameTexture );
                        }

                        // A handler is added on every click. Right_SelectedTexture removes itself
                        // and a cancel removes it, so handlers do not pile up as long as each
                        // dialog ends one way or the other.
                        textureSelector.SelectedTexture += new Components.TextureSelector.SelectedTextureEventHandler( Right_SelectedTexture );
                        textureSelector.Show();
                        break;
                }
            }
        }
        /// <summary>
        /// Same as RightButton_Click but for the left button; both buttons share the one selector.
        /// </summary>
        private void LeftButton_Click( object sender, MouseButtons b, Vector2 pos )
        {
            if (sender == null)
                return;

            if ( sender is GUIInput )
            {
                switch ( b )
                {
                    case MouseButtons.Right:
                        {
                            Texture2D t = widget.Game.guiTextures[Resources.NoTexture].Texture;
                            leftWidget.SourceRectangle = new Rectangle(0, 0, t.Width, t.Height);
                            leftWidget.TextureName = string.Empty;
                            leftWidget.Texture = t;
                        }
                        break;
                    default:
                        if ( textureSelector == null )
                        {
                            textureSelector = new Zider.Components.TextureSelector( widget.Game );
                            textureSelector.Canceled += new Zider.Components.TextureSelector.CanceledEventHandler( TextureSelection_Canceled );
                            leftWidget.GetTexture = new GetTexture( widget.Game.GetGameTexture );
                            rightWidget.GetTexture = new GetTexture( widget.Game.GetGameTexture );
                        }

                        textureSelector.SelectedTexture += new Components.TextureSelector.SelectedTextureEventHandler( Left_SelectedTexture );
                        textureSelector.Show();
                        break;
                }
            }
        }

        /// <summary>
        /// Cancel drops whichever side's handler is waiting, so the next selection goes only to the
        /// button clicked next.
        /// </summary>
        private void TextureSelection_Canceled()
        {
            textureSelector.SelectedTexture -= new Zider.Components.TextureSelector.SelectedTextureEventHandler( Left_SelectedTexture );
            textureSelector.SelectedTexture -= new Zider.Components.TextureSelector.SelectedTextureEventHandler( Right_SelectedTexture );
        }

        private void Left_SelectedTexture( string Name, Rectangle sourceRectangle )
        {
            // The handler removes itself first, so this button takes only this one selection.
            textureSelector.SelectedTexture -= new Zider.Components.TextureSelector.SelectedTextureEventHandler( Left_SelectedTexture );
            leftWidget.TextureName = Name;
            leftWidget.SourceRectangle = sourceRectangle;
        }

        private void Right_SelectedTexture( string Name, Rectangle sourceRectangle )
        {
            textureSelector.SelectedTexture -= new Zider.Components.TextureSelector.SelectedTextureEventHandler( Right_SelectedTexture );
            rightWidget.TextureName = Name;
            rightWidget.SourceRectangle = sourceRectangle;
        }

        /// <summary>
        /// The desktop interface's Update and Draw go straight to the wrapped widget.
        /// </summary>
        void Interfaces.IDesktopComponent.Update( ZiderGame game, GameTime gameTime )
        {
            widget.Update( game, gameTime );
        }

        void Interfaces.IDesktopComponent.Draw( GameTime gameTime, SpriteBatch sb )
        {
            widget.Draw( gameTime, sb );
        }

        GUIWidget Interfaces.IDesktopComponent.Widget
        {
            get { return widget; }
        }
    }
}
