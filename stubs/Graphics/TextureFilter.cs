// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.TextureFilter.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// How a texture is sampled when scaled.
    /// </summary>
    public enum TextureFilter
    {
        Point,
        Linear,
    }
}
