// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.DepthFormat.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Depth buffer formats; only the one the game uses.
    /// </summary>
    public enum DepthFormat
    {
        Depth24Stencil8,
    }
}
