/*
 * Paints map blocks with the mouse. Each Update copies the mouse position into the editor's
 * pointer and, while a button is held, places a block in the cell under the pointer. The left
 * button uses the first block type and texture, and the right button uses the second. With both
 * buttons held, the second block is placed last and so wins.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BasicEditor.Components
{
    public class BlockEditor : GameComponent
    {
        protected internal string firstTexture = string.Empty;
        protected internal string secondTexture = string.Empty;
        private BlockType firstBlockType = BlockType.Platform;
        private BlockType secondBlockType = BlockType.Platform;

        protected Editor editor;
        public BlockType SecondBlockType
        {
            get { return secondBlockType; }
            set { secondBlockType = value; }
        }
        public BlockType FirstBlockType
        {
            get { return firstBlockType; }
            set { firstBlockType = value; }
        }
        public string FirstTexture
        {
            get { return firstTexture; }
            set { firstTexture = value; }
        }
        public string SecondTexture
        {
            get { return secondTexture; }
            set { secondTexture = value; }
        }
                
        public BlockEditor(Game game) : base(game)
        {
            editor = (Editor)game;
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update(GameTime gameTime)
        {
            MouseState ms = Mouse.GetState();
            editor.PointerPosition = new Vector2(ms.X,ms.Y);
           
            if (ms.LeftButton == ButtonState.Pressed)
            {
                DrawBlock(firstBlockType,firstTexture);
            }
            if (ms.RightButton == ButtonState.Pressed)
            {
                DrawBlock(secondBlockType, secondTexture);
            }
            
            base.Update(gameTime);
        }

        private void DrawBlock(BlockType type, string t)
        {
            // The pointer is in screen pixels, so the camera offset is added before dividing by
            // the block size; for example, pointer X 100, camera X 60 and block width 32 give
            // (100+60)/32 = 5.
            int ndx = (int)((editor.pointerPosition.X + editor.cam.Position.X) / editor.CurrentMap.blockWidth);
            int ndy = (int)((editor.pointerPosition.Y + editor.cam.Position.Y) / editor.CurrentMap.blockHeight);

            Rectangle r = new Rectangle(0, 0, (int)editor.CurrentMap.blockWidth, (int)editor.CurrentMap.blockHeight);
            Block b = null;
            // An empty texture name leaves b null, and that null is passed to SetBlock for the
            // cell.
            if (t != string.Empty)
            {
                b = Helpers.CreateBlock(type, r, editor.gameTextures[t]);
            }
            editor.CurrentMap.SetBlock(ndx, ndy, b);
        }
    }
}
