// Stands in for XNA 3.1: Microsoft.Xna.Framework.Media.MediaState.

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// What the media player is doing.
    /// </summary>
    public enum MediaState
    {
        Stopped,
        Playing,
        Paused,
    }
}
