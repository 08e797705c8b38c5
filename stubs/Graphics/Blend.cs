// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.Blend.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Blend factors for the render state.
    /// </summary>
    public enum Blend
    {
        SourceAlpha,
        InverseSourceAlpha,
        One,
        Zero,
    }
}
