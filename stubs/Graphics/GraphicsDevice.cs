// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.GraphicsDevice.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Keeps the render targets, depth buffer and states it is given; it draws nothing.
    /// </summary>
    public class GraphicsDevice
    {
        private readonly RenderTarget2D[] renderTargets = new RenderTarget2D[4];

        internal GraphicsDevice(PresentationParameters presentationParameters)
        {
            PresentationParameters = presentationParameters;
            SamplerStates = new SamplerStateCollection();
            RenderState = new RenderState();
            DepthStencilBuffer = new DepthStencilBuffer(
                this,
                presentationParameters.BackBufferWidth,
                presentationParameters.BackBufferHeight,
                DepthFormat.Depth24Stencil8);
        }

        public PresentationParameters PresentationParameters { get; private set; }

        public DepthStencilBuffer DepthStencilBuffer { get; set; }

        public SamplerStateCollection SamplerStates { get; private set; }

        public RenderState RenderState { get; private set; }

        public void Clear(Color color)
        {
        }

        /// <summary>
        /// Null sets the back buffer.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            renderTargets[renderTargetIndex] = renderTarget;
        }

        /// <summary>
        /// Null means the back buffer.
        /// </summary>
        public RenderTarget2D GetRenderTarget(int renderTargetIndex)
        {
            return renderTargets[renderTargetIndex];
        }
    }
}
