// Stands in for XNA 3.1: the host's shared state (no XNA counterpart); the window is a terminal.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// What the host shares between Game.Run, the input devices, the sprite batches and the media
    /// player: where input comes from and output goes, the frame count, what is held, where the
    /// mouse is and what the last frame drew.
    /// </summary>
    public static class Terminal
    {
        private static readonly List<string> sprites = new List<string>();
        private static readonly List<string> texts = new List<string>();
        private static readonly Dictionary<string, string> textPlaces = new Dictionary<string, string>();
        private static string lastPrinted = "";

        /// <summary>
        /// Where input lines are read from; Console.In unless a test sets it.
        /// </summary>
        public static TextReader In { get; set; } = Console.In;

        /// <summary>
        /// Where the screen's text, sounds and songs are written; Console.Out unless a test sets
        /// it.
        /// </summary>
        public static TextWriter Out { get; set; } = Console.Out;

        /// <summary>
        /// Frames played since the start (or the last Reset). During a frame it counts that frame.
        /// </summary>
        public static int Frame { get; internal set; }

        /// <summary>
        /// The input words held during the current frame (a, b, start, back, up, down, left,
        /// right, click, rclick).
        /// </summary>
        internal static HashSet<string> Held { get; } = new HashSet<string>();

        internal static int MouseX { get; set; }

        internal static int MouseY { get; set; }

        /// <summary>
        /// Puts every static of the host back to its start: frame 0, nothing held, mouse at 0,0,
        /// media stopped, trial mode on, the gamer signed in afresh, nothing drawn and nothing
        /// printed yet. In and Out are left as they are.
        /// </summary>
        public static void Reset()
        {
            Frame = 0;
            Held.Clear();
            MouseX = 0;
            MouseY = 0;
            MediaPlayer.Reset();
            Guide.SimulateTrialMode = true;
            Gamer.Reset();
            ClearDrawn();
            lastPrinted = "";
        }

        /// <summary>
        /// Game time after the given number of frames of 1/60 s.
        /// </summary>
        internal static TimeSpan FramesToTime(int frames)
        {
            return TimeSpan.FromTicks(frames * TimeSpan.TicksPerSecond / 60);
        }

        internal static void ClearDrawn()
        {
            sprites.Clear();
            texts.Clear();
            textPlaces.Clear();
        }

        internal static void RecordSprite(Texture2D texture, Rectangle dest, Rectangle source, Color color)
        {
            sprites.Add(string.Format(
                CultureInfo.InvariantCulture,
                "sprite {0} dest {1},{2},{3},{4} src {5},{6},{7},{8} {9}",
                texture.Name,
                dest.X, dest.Y, dest.Width, dest.Height,
                source.X, source.Y, source.Width, source.Height,
                color));
        }

        internal static void RecordString(string text, Vector2 position, Color color)
        {
            if (!textPlaces.ContainsKey(text))
            {
                texts.Add(text);
            }
            textPlaces[text] = string.Format(
                CultureInfo.InvariantCulture,
                "{0},{1} {2}",
                Round(position.X),
                Round(position.Y),
                color);
        }

        internal static int Round(float value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        internal static void Print(string line)
        {
            Out.WriteLine(line);
        }

        /// <summary>
        /// Called after each input line: prints the last frame's strings if they changed since
        /// last printed and, when looking, every sprite of that frame.
        /// </summary>
        internal static void PrintScreen(bool look)
        {
            List<string> lines = new List<string>();
            foreach (string text in texts)
            {
                lines.Add(textPlaces[text] + " " + text.Replace("\n", "\\n"));
            }
            string shown = string.Join("\n", lines);
            if (shown != lastPrinted)
            {
                lastPrinted = shown;
                Print("-- frame " + Frame.ToString(CultureInfo.InvariantCulture));
                foreach (string line in lines)
                {
                    Print(line);
                }
            }
            if (look)
            {
                foreach (string sprite in sprites)
                {
                    Print(sprite);
                }
            }
            Out.Flush();
        }
    }
}
