// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePadThumbSticks.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The thumb sticks; the terminal never moves them, so they stay at zero.
    /// </summary>
    public struct GamePadThumbSticks
    {
        public Vector2 Left
        {
            get { return Vector2.Zero; }
        }
    }
}
