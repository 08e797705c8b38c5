using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gfx
{
    /// <summary>
    /// A sprite batch that draw helpers reach through gfx.CurrentSprites while it is in use.
    /// </summary>
    public class Sprites
    {
        public SpriteBatch Batch;
        private Data gfx;

        public Sprites(Data gfx)
        {
            this.gfx = gfx;
            Batch = new SpriteBatch(gfx.Dev);
        }

        /// <summary>
        /// Use(true) begins the batch and makes it current; Use(false) ends it.
        /// </summary>
        public void Use(bool use)
        {
            if (use)
            {
                Batch.Begin();
                gfx.CurrentSprites = this;
            }
            else
            {
                Batch.End();
                gfx.CurrentSprites = null;
            }
        }
    }
}
