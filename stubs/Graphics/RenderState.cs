// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.RenderState.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// The device's blending settings; only stored.
    /// </summary>
    public class RenderState
    {
        public bool SeparateAlphaBlendEnabled { get; set; }

        public Blend SourceBlend { get; set; } = Blend.One;

        public Blend DestinationBlend { get; set; } = Blend.Zero;
    }
}
