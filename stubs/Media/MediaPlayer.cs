// Stands in for XNA 3.1: Microsoft.Xna.Framework.Media.MediaPlayer.

using System;
using System.Globalization;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// Plays one song at a time. Play prints "song NAME VOLUME"; the song counts as playing while
    /// IsRepeating, or until its Duration of frame time (1/60 s a frame) has passed.
    /// </summary>
    public static class MediaPlayer
    {
        private static Song song;
        private static int startFrame;
        private static float volume = 1f;

        /// <summary>
        /// From 0 to 1; values outside are clamped.
        /// </summary>
        public static float Volume
        {
            get { return volume; }
            set { volume = MathHelper.Clamp(value, 0f, 1f); }
        }

        public static bool IsRepeating { get; set; }

        public static MediaState State
        {
            get
            {
                if (song == null)
                {
                    return MediaState.Stopped;
                }
                if (IsRepeating || Terminal.FramesToTime(Terminal.Frame - startFrame) < song.Duration)
                {
                    return MediaState.Playing;
                }
                return MediaState.Stopped;
            }
        }

        public static void Play(Song song)
        {
            if (song == null)
            {
                throw new ArgumentNullException(nameof(song));
            }
            MediaPlayer.song = song;
            startFrame = Terminal.Frame;
            Terminal.Print("song " + song.Name + " " + Volume.ToString(CultureInfo.InvariantCulture));
        }

        public static void Stop()
        {
            song = null;
        }

        /// <summary>
        /// Stopped, full volume, not repeating.
        /// </summary>
        internal static void Reset()
        {
            song = null;
            startFrame = 0;
            volume = 1f;
            IsRepeating = false;
        }
    }
}
