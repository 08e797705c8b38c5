// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SamplerState.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Texture filtering of one sampler; only stored.
    /// </summary>
    public class SamplerState
    {
        public TextureFilter MagFilter { get; set; } = TextureFilter.Linear;

        public TextureFilter MinFilter { get; set; } = TextureFilter.Linear;

        public TextureFilter MipFilter { get; set; } = TextureFilter.Linear;
    }
}
