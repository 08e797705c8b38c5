/*
 * Holds the graphics device, its presentation parameters and content manager, plus fields that
 * other code sets later.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace RalneDor.Gfx
{
    public class Data
    {
        public enum Passes
        {
            Early,
            Main,
            Late,
        }

        public GraphicsDevice      Dev;
        public PresentationParameters Pp;
        public ContentManager      Content;
        /// <summary>
        /// The constructor leaves these null and W, H at zero; Spr draws through CurrentSprites, so
        /// it must be assigned before any Spr call.
        /// </summary>
        public Target              CurrentTarget;
        public Sprites             CurrentSprites;
        public int                 W, H;

        public Data(GraphicsDevice device, ContentManager content)
        {
            Dev     = device;
            Pp      = device.PresentationParameters;
            Content = content;
        }
    }
}
