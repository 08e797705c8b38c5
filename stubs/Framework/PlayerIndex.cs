// Stands in for XNA 3.1: Microsoft.Xna.Framework.PlayerIndex.

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The four game pad slots. Only One receives input in this host.
    /// </summary>
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four,
    }
}
