// Stands in for XNA 3.1: Microsoft.Xna.Framework.Audio.SoundEffect.

using System.Globalization;

namespace Microsoft.Xna.Framework.Audio
{
    /// <summary>
    /// A sound that, when played, prints "sfx NAME VOLUME" to Terminal.Out.
    /// </summary>
    public class SoundEffect
    {
        internal SoundEffect(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The asset name after its last '/'.
        /// </summary>
        public string Name { get; set; }

        public bool Play()
        {
            return Play(1f, 0f, 0f);
        }

        public bool Play(float volume, float pitch, float pan)
        {
            Terminal.Print("sfx " + Name + " " + volume.ToString(CultureInfo.InvariantCulture));
            return true;
        }
    }
}
