// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SurfaceFormat.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Pixel formats of render targets; only the one the game uses.
    /// </summary>
    public enum SurfaceFormat
    {
        Color,
    }
}
