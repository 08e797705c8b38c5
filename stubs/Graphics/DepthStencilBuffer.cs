// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.DepthStencilBuffer.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// A depth buffer; it holds nothing.
    /// </summary>
    public class DepthStencilBuffer
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format)
        {
        }
    }
}
