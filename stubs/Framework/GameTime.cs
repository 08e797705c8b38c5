// Stands in for XNA 3.1: Microsoft.Xna.Framework.GameTime.

using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The clock handed to Update and Draw: time since the game started and time of this frame.
    /// </summary>
    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }

        public TimeSpan ElapsedGameTime { get; private set; }
    }
}
