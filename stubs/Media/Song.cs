// Stands in for XNA 3.1: Microsoft.Xna.Framework.Media.Song.

using System;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// A piece of music known by its name and length.
    /// </summary>
    public sealed class Song
    {
        internal Song(string name, TimeSpan duration)
        {
            Name = name;
            Duration = duration;
        }

        /// <summary>
        /// The asset name after its last '/'.
        /// </summary>
        public string Name { get; private set; }

        public TimeSpan Duration { get; private set; }
    }
}
