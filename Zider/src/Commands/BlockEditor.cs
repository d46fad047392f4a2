/*
 * Each update while a mouse button is held, this editor command writes a block into the current
 * map at the cell under the pointer. The left button uses the first block type with the
 * button-textures widget's left texture and source rectangle, and the right button uses the second
 * type with the right ones. The widget is looked up on the desktop on the first update and cached.
 * If it is missing, Update throws instead.
 */
using System;
using Zider.Interfaces;
using Zider.Components;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Zider.Classes.Widgets;
using Zider.Properties;

namespace Zider.Commands {
    public class BlockEditor : ICommand {

        protected internal InputManager inputManager;
        private CommandResult result;
        private ButtonTexturesWidget bt;

        protected internal string firstTexture = string.Empty;
        protected internal string secondTexture = string.Empty;
        private BlockType firstBlockType = BlockType.Platform;
        private BlockType secondBlockType = BlockType.Platform;

        public CommandResult Result {
            get { return result; }
        }

        public BlockType SecondBlockType {
            get { return secondBlockType; }
            set { secondBlockType = value; }
        }
        public BlockType FirstBlockType {
            get { return firstBlockType; }
            set { firstBlockType = value; }
        }
        public string FirstTexture {
            get { return firstTexture; }
            set { firstTexture = value; }
        }
        public string SecondTexture {
            get { return secondTexture; }
            set { secondTexture = value; }
        }

        public BlockEditor(InputManager im) {
            inputManager = im;
        }

        #region ICommand Members

        public void Initialize() {
        }

        public void Update(GameTime gameTime) {
            // The lookup runs only until it succeeds once, so later updates reuse the cached
            // widget.
            if (bt == null) {
                IDesktopComponent component;
                if (!inputManager.Engine.GUI.Desktop.TryGetValue(Resources.ButtonTextures, out component))
                    throw new NullReferenceException(Resources.CouldNotFindBTW);
                bt = (ButtonTexturesWidget)component;
            }
            MouseState mouse = Mouse.GetState();
            // Only an update that paints or clears reports Handled.
            result = CommandResult.Continue;
            if (mouse.LeftButton == ButtonState.Pressed) {
                DrawBlock(firstBlockType, bt.LeftTexture, bt.LeftSourceRectangle);
                result = CommandResult.Handled;
            } if (mouse.RightButton == ButtonState.Pressed) {
                DrawBlock(secondBlockType, bt.RightTexture, bt.RightSourceRectangle);
                result = CommandResult.Handled;
            }
        }

        #endregion

        private void DrawBlock(BlockType type, string t, Rectangle sr) {
            ZiderGame game = inputManager.game;
            // Pointer plus camera position gives world pixels, and integer truncation turns them
            // into a cell index. For example, pointer 50, camera 110 and width 32 give 160 / 32 =
            // 5.
            int x = (int)((game.pointerPosition.X + game.cam.Position.X) / game.CurrentMap.blockWidth);
            int y = (int)((game.pointerPosition.Y + game.cam.Position.Y) / game.CurrentMap.blockHeight);


            Block b = null;
            // With a null or empty texture name, no block is created and null is passed to
            // SetBlock.
            if (t != string.Empty && t != null) {
                b = Helpers.CreateBlock(type, sr, t);
                
            }

            game.CurrentMap.SetBlock(x, y, b);
        }

    }
}
