/*
 * Wraps the render target and depth buffer the device has bound at construction, normally the back
 * buffer, and sizes its rectangle from the presentation parameters.
 */
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gfx
{
    public class TargetMain : Target
    {
        public TargetMain(Data gfx, bool hasDepth)
            : base(gfx, hasDepth)
        {
            render = (RenderTarget2D)gfx.Dev.GetRenderTarget(0);
            depth = (hasDepth) ? gfx.Dev.DepthStencilBuffer : null;
            Rectangle.Width = gfx.Pp.BackBufferWidth;
            Rectangle.Height = gfx.Pp.BackBufferHeight;
        }
    }
}
