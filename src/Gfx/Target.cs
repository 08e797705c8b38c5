/*
 * Off-screen render target with an optional depth-stencil buffer and its own sprite wrapper.
 * SetAsRenderTarget(true) binds it, swaps in its depth buffer and records it as gfx.CurrentTarget.
 * SetAsRenderTarget(false) rebinds the back buffer and restores the previous depth buffer. Because
 * unbinding always returns to the back buffer, calls are paired rather than nested, and Texture is
 * read after unbinding, as BaseApp does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gfx
{
    public class Target
    {
        protected bool hasDepth;
        protected RenderTarget2D render;
        protected DepthStencilBuffer depth;
        protected DepthStencilBuffer oldDepth;
        protected Data gfx;

        public Sprites Sprites;

        public Texture2D Texture { get { return render.GetTexture(); } }
        public Rectangle Rectangle = new Rectangle(0, 0, 0, 0);
        public Vector2 Size = Vector2.Zero;

        /// <summary>
        /// For subclasses that supply render, depth and sizes themselves; Size is left at zero
        /// here.
        /// </summary>
        protected Target(Data gfx, bool hasDepth)
        {
            this.gfx = gfx;
            this.hasDepth = hasDepth;
            this.Sprites = new Sprites(gfx);
        }

        public Target(Data gfx, int width, int height, bool hasDepth)
        {
            this.gfx = gfx;
            this.hasDepth = hasDepth;
            this.Sprites = new Sprites(gfx);

            Rectangle.Width = width;
            Rectangle.Height = height;
            Size.X = width;
            Size.Y = height;

            this.render = new RenderTarget2D(gfx.Dev, width, height, 1, SurfaceFormat.Color);

            if (hasDepth)
            {
                this.depth = new DepthStencilBuffer(gfx.Dev, width, height, DepthFormat.Depth24Stencil8);
            }
        }

        public void SetAsRenderTarget(bool set)
        {
            if (set)
            {
                gfx.CurrentTarget = this;

                gfx.Dev.SetRenderTarget(0, render);
                // Saved so that unbinding can put back whatever depth buffer was active; a target
                // without depth draws with no depth buffer at all.
                oldDepth = gfx.Dev.DepthStencilBuffer;
                if (hasDepth)
                {
                    gfx.Dev.DepthStencilBuffer = depth;
                }
                else
                {
                    gfx.Dev.DepthStencilBuffer = null;
                }
            }
            else
            {
                gfx.Dev.SetRenderTarget(0, null);
                gfx.Dev.DepthStencilBuffer = oldDepth;
                if (hasDepth)
                    oldDepth = null;

                gfx.CurrentTarget = null;
            }
        }
    }
}
