// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.RenderTarget2D.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// An off-screen surface; its texture is named "target WxH".
    /// </summary>
    public class RenderTarget2D
    {
        private readonly Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            texture = new Texture2D("target " + width + "x" + height, width, height);
        }

        public Texture2D GetTexture()
        {
            return texture;
        }
    }
}
