// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.GamerPresence.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What a signed-in gamer is shown to be doing; only stored.
    /// </summary>
    public sealed class GamerPresence
    {
        internal GamerPresence()
        {
        }

        public GamerPresenceMode PresenceMode { get; set; }

        public int PresenceValue { get; set; }
    }
}
