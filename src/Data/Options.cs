using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RalneDor.Data
{
    /// <summary>
    /// The player's settings: named flags and numbers, and the rectangle of the 640x480 window that
    /// the 256x256 scene is stretched onto, from the chosen screen preset and its fine tweak.
    /// </summary>
    public class Options
    {
        public static string[] PresetNames = new string[] { "fit", "pixel perfect", "fill" };

        private static Rectangle[] presets = new Rectangle[]
        {
            new Rectangle(80, 0, 480, 480),
            new Rectangle(192, 112, 256, 256),
            new Rectangle(0, 0, 640, 480),
        };

        private const int tweakLimit = 8;
        private const int tweakStep = 4;

        public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public Dictionary<string, int> Ints = new Dictionary<string, int>();

        public Options()
        {
            Bools["smooth_pixels"] = false;
            Ints["screen_preset"] = 0;
            Ints["screen_tweak"] = 0;
            Ints["volume_music"] = 8;
            Ints["volume_sfx"] = 8;
        }

        /// <summary>
        /// Each tweak step grows the preset's rectangle by 4 pixels on every side, about its
        /// centre; negative steps shrink it.
        /// </summary>
        public Rectangle GetStretchToRect()
        {
            Rectangle r = presets[Ints["screen_preset"]];
            int grow = Ints["screen_tweak"] * tweakStep;
            return new Rectangle(r.X - grow, r.Y - grow, r.Width + grow * 2, r.Height + grow * 2);
        }

        public void ScreenSetPreset(int preset)
        {
            Ints["screen_preset"] = preset;
            Ints["screen_tweak"] = 0;
        }

        /// <summary>
        /// Answers false, changing nothing, when the tweak would pass its limit.
        /// </summary>
        public bool TweakPreset(int delta)
        {
            int tweak = Ints["screen_tweak"] + delta;
            if (tweak < -tweakLimit || tweak > tweakLimit)
                return false;

            Ints["screen_tweak"] = tweak;
            return true;
        }
    }
}
