/*
 * Presents a full-screen picker over the current map's textures and reports a block-sized region
 * of one of them through the SelectedTexture event, or raises Canceled on a right click. Show sets
 * the game's other components aside through Helpers and adds this one. Update then steps a small
 * state machine: CalcEntries lays the textures out in a vertical strip, UserSelection lets the
 * user click an entry, and SelectBlock shows that texture alone so a grid cell can be clicked.
 * Draw renders the active stage from the same textureitems list and scroll offset. Closing either
 * way clears the game's components and restores the held list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Zider.Collections;

namespace Zider.Components
{
  public class TextureSelector : DrawableGameComponent
  {
    public delegate void SelectedTextureEventHandler(string Name, Rectangle sourceRectangle);
    public delegate void CanceledEventHandler();
    /// <summary>
    /// Handlers are kept in selTex and called from Update when a block is clicked in the
    /// SelectBlock stage.
    /// </summary>
    public event SelectedTextureEventHandler SelectedTexture
    {
      add { selTex += value; }
      remove { selTex -= value; }
    }

    /// <summary>
    /// Handlers are kept in canceled and called on a right click in the list stage; a right click
    /// in the block stage only returns to the list.
    /// </summary>
    public event CanceledEventHandler Canceled
    {
      add { canceled += value; }
      remove { canceled -= value; }
    }

    List<IGameComponent> gameComponentList;
    protected ZiderGame game;
    /// <summary>
    /// One entry per map texture, in the order of the map's Textures keys; Top and Height place
    /// each entry in the unscrolled strip.
    /// </summary>
    List<TextureItem> textureitems = new List<TextureItem>();
    protected SpriteBatch sb;

    private enum ComponentState { CalcEntries = 1, UserSelection, SelectBlock };
    /// <summary>
    /// Mouse state from the previous Update, so a button counts only on the frame it goes from
    /// released to pressed.
    /// </summary>
    private MouseState prevstate;
    /// <summary>
    /// Vertical scroll of the strip in pixels, clamped in Update to between 0 and totalHeight.
    /// </summary>
    private float offset = 0.0f;
    private int totalHeight = 0;
    private ComponentState cState = ComponentState.CalcEntries;

    private SelectedTextureEventHandler selTex = null;
    private CanceledEventHandler canceled = null;
    /// <summary>
    /// Chosen in UserSelection, then read by SelectBlock and DrawSelectedTexture.
    /// </summary>
    private int selectedIndex = -1;

    public TextureSelector(ZiderGame game)
      : base(game)
    {
      this.game = game;
    }

    public override void Initialize()
    {
      base.Initialize();
      // Show adds this component again each time, so the batch is created only on the first call.
      if (sb == null) sb = new SpriteBatch(GraphicsDevice);
    }

    /// <summary>
    /// Display a scrollable list of all textures being used by the currently selected chunk. The user can select one and a Rectangle for the associated texture will be provided to the EventHandler associated with this component. 
    /// </summary>
    public void Show()
    {
      // Each opening starts at the top of the strip and rebuilds the list in the next Update.
      offset = 0.0f;
      cState = ComponentState.CalcEntries;
      gameComponentList = Helpers.HoldComponents(game, true);
      game.Components.Add(this);
    }

    public override void Update(GameTime gameTime)
    {
      MouseState ms = Mouse.GetState();
      game.PointerPosition = new Vector2((float)ms.X, (float)ms.Y);

      ZiderGame zg = game;
      Rectangle r = zg.cam.ViewportRectangle;
      // A negative Inflate trims 5% of the width and height from each side, so on an 800x600
      // viewport the scroll band runs from y 30 to 570.
      r.Inflate((int)(-(r.Width * 0.05f)), (int)(-(r.Height * 0.05f)));

      // Only the pointer's height counts: anywhere in the band above the centre line the strip
      // scrolls up, below it scrolls down, at the same speed.
      if (zg.pointerPosition.Y >= r.Top && zg.pointerPosition.Y <= r.Bottom && zg.pointerPosition.Y != r.Top + (r.Height / 2))
      {
        Vector3 direction = new Vector3(0, r.Top + (r.Height / 2), 0) - new Vector3(0, game.pointerPosition.Y, 0);
        // At the exact centre there is no direction to normalize, so nothing scrolls there.
        direction.Normalize();
        // The speed is 0.5 pixels per millisecond of frame time, so a 16 ms frame moves the strip
        // 8 pixels. The negative factor makes a pointer below the centre raise the offset.
        direction = direction * (-0.50f * gameTime.ElapsedGameTime.Milliseconds);
        offset = Math.Min(totalHeight, Math.Max(0, offset + direction.Y));
      }

      switch (cState)
      {
        case ComponentState.CalcEntries:
          int currentYOffset = 0;
          totalHeight = 0;
          textureitems.Clear();
          int cnt = 0;
          foreach (string key in game.CurrentMap.Textures.Keys)
          {
            Texture2D tex = game.CurrentMap.Textures[key].Texture;
            TextureItem item = new TextureItem(key, currentYOffset, tex.Height);
            textureitems.Add(item);
            currentYOffset += tex.Height;
            cnt++;
            // The last texture's height is left out, so at the largest offset the last texture's
            // top sits at the screen's top; heights 64, 128 and 32 give tops 0, 64 and 192 and a
            // totalHeight of 192.
            if (cnt != game.CurrentMap.Textures.Count) totalHeight += tex.Height;
          }

          cState = ComponentState.UserSelection;
          break;

        case ComponentState.UserSelection:
          if (ms.RightButton == ButtonState.Pressed && prevstate.RightButton == ButtonState.Released)
          {
            if (canceled != null) canceled();

            game.Components.Clear();
            Helpers.RestoreComponents(game, gameComponentList);
            return;
          }

          if (ms.LeftButton == ButtonState.Pressed && prevstate.LeftButton == ButtonState.Released)
          {
            for (int i = 0; i <= textureitems.Count - 1; i++)
            {
              TextureItem currentItem = textureitems[i];

              // Items are tested in screen coordinates by subtracting the scroll offset. Both
              // bounds are inclusive, so a pointer on the line two items share picks the upper
              // one, because the loop stops at the first hit.
              if (game.PointerPosition.X >= 0 && game.PointerPosition.Y >= currentItem.Top - (int)offset && game.PointerPosition.X <= GraphicsDevice.Viewport.Width && game.PointerPosition.Y <= currentItem.Top - (int)offset + currentItem.Height)
              {
                cState = ComponentState.SelectBlock;

                selectedIndex = i;
                break;
              }
            }
          }

          break;

        case ComponentState.SelectBlock:
          if (ms.RightButton == ButtonState.Pressed && prevstate.RightButton == ButtonState.Released) { cState = ComponentState.UserSelection; }
          else
            if (ms.LeftButton == ButtonState.Pressed && prevstate.LeftButton == ButtonState.Released)
            {
              if (selTex != null)
              {
                TextureItem ti = textureitems[this.selectedIndex];

                int bw = (int)game.CurrentMap.BlockWidth;
                int bh = (int)game.CurrentMap.BlockHeight;

                // Integer division snaps the pointer down to the block grid; with 32-pixel blocks,
                // a click at (75, 40) gives a rectangle at (64, 32). These equal texture
                // coordinates because DrawSelectedTexture draws the texture unscaled at the
                // origin.
                int selX = ((int)game.PointerPosition.X / bw) * bw;
                int selY = ((int)game.PointerPosition.Y / bh) * bh;

                selTex(ti.Key, new Rectangle(selX, selY, bw, bh));
              }

              // Without a SelectedTexture handler, a left click still closes the selector, and no
              // event is raised.
              game.Components.Clear();
              Helpers.RestoreComponents(game, gameComponentList);
              return;
            }

          break;
      }

      prevstate = ms;

      base.Update(gameTime);
    }

    private struct BatchItem
    {
      public int X, Y;
      public Color Color;
      public string Text;

      public BatchItem(string txt, int x, int y, Color c)
      {
        X = x;
        Y = y;
        Text = txt;
        Color = c;
      }
    }

    public override void Draw(GameTime gameTime)
    {
      // Nothing is drawn in CalcEntries, which lasts only until the next Update.
      switch(cState)
      {
        case ComponentState.UserSelection:
          List<BatchItem> tbItems = new List<BatchItem>();

          sb.Begin();
          for (int i = 0; i <= textureitems.Count - 1; i++)
          {
            TextureItem currentItem = textureitems[i];
            Texture2D tex = game.CurrentMap.Textures[currentItem.Key].Texture;

            // Textures are drawn at native size against the left edge and shifted up by the scroll
            // offset.
            sb.Draw(tex, new Rectangle(0, currentItem.Top + -(int)offset, tex.Width, tex.Height), Color.White);
            tbItems.Add(new BatchItem(currentItem.Key, 0, currentItem.Top + -(int)offset, Color.White));
          }

          sb.End();

          //for all the textbox items, do a different draw call.
          foreach (BatchItem i in tbItems)
          {
            Rectangle size = game.font.MeasureString(i.Text);
            game.font.DrawString(new Vector2(i.X, i.Y + size.Height), i.Text, i.Color);
          }
          break;

        case ComponentState.SelectBlock:
          DrawSelectedTexture();
          break;

      }

      base.Draw(gameTime);
    }

    private struct TextureItem
    {
      public string Key;
      public int Top;
      public int Height;

      public TextureItem(string k, int top, int h)
      {
        Key = k;
        Top = top;
        Height = h;
      }
    }

    /// <summary>
    /// Draws the chosen texture alone and unscaled at the origin, so the pointer's screen position
    /// maps directly to texture pixels for the grid snap in Update.
    /// </summary>
    private void DrawSelectedTexture()
    {
      TextureItem ti = textureitems[this.selectedIndex];
      Texture2D tex = game.CurrentMap.Textures[ti.Key].Texture;

      sb.Begin();

      sb.Draw(tex, new Rectangle(0, 0, tex.Width, tex.Height), Color.White);

      sb.End();
    }
  }
}
