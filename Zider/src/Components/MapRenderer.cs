/*
 * Draws the current map's blocks as a grid each frame, shifted by the game camera. Draw walks
 * every cell row by row and skips null blocks. It places each block at its cell times the block
 * size, minus the camera position. It calls the block's Update just before drawing it, so blocks
 * update only while they are drawn. The sprite batch is created in Initialize, which must run
 * before Draw.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Zider.Classes;

namespace Zider.Components
{
    /// <summary>
    /// Represents a 2D renderer of a Map.
    /// </summary>
    public class MapRenderer : DrawableGameComponent
    {
        protected SpriteBatch sb;
        protected ZiderGame game;

        /// <summary>
        /// Instantiates a new instance of the MapRenderer class.
        /// </summary>
        /// <param name="game">The ZiderGame object that ownes this component.</param>
        public MapRenderer(ZiderGame game)
            : base(game)
        {
            this.game = game;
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
            Map map = game.CurrentMap;
            sb.Begin();
            for (int y = 0; y <= map.MapHeight - 1; y++)
            {
                for (int x = 0; x <= map.MapWidth - 1; x++)
                {
                    Block b = map.GetBlock(x, y);
                    if (b != null)
                    {
                        int w = (int)map.BlockWidth;
                        int h = (int)map.BlockHeight;

                        // For example, 32 by 32 blocks, cell (3,2) and the camera at (50,0) give a
                        // destination of (46,64).
                        Rectangle dest = new Rectangle(x * w, y * h, w, h);
                        dest.X -= (int)game.cam.Position.X;
                        dest.Y -= (int)game.cam.Position.Y;
                        b.Update(gameTime);
                        sb.Draw(b.Texture, dest, b.SourceRectangle, b.Color, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    }
                }
            }

            sb.End();
            base.Draw(gameTime);
        }
    }
}
