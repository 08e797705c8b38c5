// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.GamerPresenceMode.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What a gamer's friends see them doing; a few of the modes.
    /// </summary>
    public enum GamerPresenceMode
    {
        AtMenu,
        SinglePlayer,
        Paused,
    }
}
