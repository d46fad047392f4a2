/*
 * Draws every non-null block of the editor's current map in one SpriteBatch pass, placing each
 * block at its cell position shifted by the camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicEditor.Components
{
    public class MapRenderer : DrawableGameComponent
    {
        protected SpriteBatch sb;
        protected Editor editor;
        public MapRenderer(Game game)
            : base(game)
        {
            editor = (Editor)game;
        }
        public override void Initialize()
        {
            base.Initialize();
            sb = new SpriteBatch(GraphicsDevice);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            Map map = editor.CurrentMap;

            sb.Begin();

            // Rows and columns run from 0 to MapHeight-1 and MapWidth-1, and GetBlock is queried
            // for every cell, including empty ones.
            for (int y = 0; y <= map.MapHeight - 1; y++)
            {
                for (int x = 0; x <= map.MapWidth - 1; x++)
                {
                    Block block = map.GetBlock(x, y);

                    if (block != null)
                    {
                        int tw = (int)map.BlockWidth;
                        int th = (int)map.BlockHeight;

                        // The screen position is the cell index times the block size, minus the
                        // truncated camera position; for example, x = 3, block width 32 and camera
                        // X 50 give 96 - 50 = 46.
                        Rectangle drawRect = new Rectangle(x * tw, y * th, tw, th);

                        drawRect.X -= (int)editor.cam.Position.X;
                        drawRect.Y -= (int)editor.cam.Position.Y;

                        sb.Draw(block.Texture, drawRect, block.SourceRectangle, block.Color,0,Vector2.Zero,SpriteEffects.None,0);
                    }
                }
            }
            sb.End();
            base.Draw(gameTime);
        }
    }
}
