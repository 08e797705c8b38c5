// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SpriteEffects.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Mirroring applied to a drawn sprite.
    /// </summary>
    public enum SpriteEffects
    {
        None,
        FlipHorizontally,
        FlipVertically,
    }
}
