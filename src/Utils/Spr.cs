/*
 * Static draw helpers that send a texture to gfx.CurrentSprites.Batch at a point, in a rectangle,
 * centred, flipped, rotated or at an interpolated position. The batch must be between Begin and
 * End, as SpriteBatch requires.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Gfx;
using RalneDor.Data;

namespace RalneDor.Utils
{
    public class Spr
    {
        public static void Do(Gfx.Data gfx, Texture2D tex, int x, int y)
        {
            Spr.Do(gfx, tex, x, y, Color.White);
        }

        public static void Do(Gfx.Data gfx, Texture2D tex, int x, int y, Color color)
        {
            gfx.CurrentSprites.Batch.Draw(tex, new Vector2(x, y), color);
        }

        public static void Do(Gfx.Data gfx, Texture2D tex, int x, int y, Color color, int w, int h)
        {
            gfx.CurrentSprites.Batch.Draw(tex, new Rectangle(x, y, w, h), color);
        }

        public static void DoC(Gfx.Data gfx, Texture2D tex, int x, int y, Color color)
        {
            // Centres the texture on x, y: a 16x16 texture at 100,100 starts at 92,92, and for odd
            // sizes the half is rounded down.
            gfx.CurrentSprites.Batch.Draw(tex, new Vector2(x - (tex.Width / 2), y - (tex.Height / 2)), color);
        }

        public static void DoF(Gfx.Data gfx, Texture2D tex, int x, int y, Color color)
        {
            gfx.CurrentSprites.Batch.Draw(tex, new Vector2(x, y), null, color, 0f, new Vector2(0, 0), 1f, SpriteEffects.FlipHorizontally, 1f);
        }

        public static void Do(Gfx.Data gfx, Texture2D tex, int x, int y, Color color, float rot)
        {
            // Spins the texture about its centre, while unrotated output still has its top-left at
            // x, y. For example, a 32x32 texture at 10,10 is placed at 26,26 with origin 16,16.
            gfx.CurrentSprites.Batch.Draw(tex, new Vector2(x + (tex.Width / 2), y + (tex.Height / 2)), null, color, rot, new Vector2(tex.Width / 2, tex.Height / 2), 1f, SpriteEffects.None, 1f);
        }

        public static void Do(Gfx.Data gfx, Texture2D tex, int x, int y, int w, int h, Color color)
        {
            gfx.CurrentSprites.Batch.Draw(tex, new Rectangle(x, y, w, h), color);
        }

        public static void DoLerp(Gfx.Data gfx, Texture2D tex, int x1, int y1, int x2, int y2, int p, int e, Color color)
        {
            // Clamps p into 0..e before Lerp.Calc; if e is negative, p ends up equal to e.
            if (p < 0) p = 0;
            if (p > e) p = e;
            gfx.CurrentSprites.Batch.Draw(tex, Lerp.Calc(x1, y1, x2, y2, p, e), color);
        }
    }
}
