/*
 * Draws text through the current SpriteBatch, either centred on an x position or with a one-pixel
 * outline. The outline comes from drawing the string four times, offset in the outline colour,
 * then once more in the main colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Gfx;

namespace RalneDor.Utils
{
    public class Txt
    {
        public static void DoC(Gfx.Data gfx, SpriteFont font, string text, int x, int y, int w, Color color)
        {
            Vector2 size = font.MeasureString(text);
            // Subtracts half the measured width from x to centre horizontally; y stays the top
            // edge.
            gfx.CurrentSprites.Batch.DrawString(font, text, new Vector2(x - (int)size.X/2, y), color);
        }

        public static void DrawOutlinedString(Gfx.Data gfx, SpriteFont font, string text, Vector2 xy, Color color)
        {
            DrawOutlinedString(gfx, font, text, xy, color, Color.Black);
        }

        public static void DrawOutlinedString(Gfx.Data gfx, SpriteFont font, string text, Vector2 xy, Color color, Color color2)
        {
            // The four offset copies are drawn first, so the main-colour string drawn last sits on
            // top; the default outline colour is black.
            gfx.CurrentSprites.Batch.DrawString(font, text, xy + new Vector2(1, 0), color2);
            gfx.CurrentSprites.Batch.DrawString(font, text, xy + new Vector2(-1, 0), color2);
            gfx.CurrentSprites.Batch.DrawString(font, text, xy + new Vector2(0, 1), color2);
            gfx.CurrentSprites.Batch.DrawString(font, text, xy + new Vector2(0, -1), color2);
            gfx.CurrentSprites.Batch.DrawString(font, text, xy, color);
        }

        public static void DrawOutlinedStringC(Gfx.Data gfx, SpriteFont font, string text, Vector2 xy, Color color, Color color2)
        {
            Vector2 size = font.MeasureString(text);
            // Half the width is truncated to whole pixels before shifting, so text centred at a
            // whole-number x starts on a whole pixel.
            xy.X -= (int)(size.X/2.0f);
            DrawOutlinedString(gfx, font, text, xy, color, color2);
        }

        public static void DrawOutlinedStringC(Gfx.Data gfx, SpriteFont font, string text, Vector2 xy, Color color)
        {
            DrawOutlinedStringC(gfx, font, text, xy, color, Color.Black);
        }
    }
}
