using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using RalneDor.Gfx;

namespace RalneDor.Data
{
    /// <summary>
    /// Plays sound effects at the effects volume and the songs of the playlist, one after another,
    /// at the music volume. Volumes run from 0 to 10.
    /// </summary>
    public class AudioMngr
    {
        private Assets assets;
        private int volumeMusic;
        private int volumeSfx;
        private int songIdx = -1;
        private bool isLooping;

        public AudioMngr(Assets assets, Options options)
        {
            this.assets = assets;
            VolumeMusic = options.Ints["volume_music"];
            VolumeSfx = options.Ints["volume_sfx"];
        }

        /// <summary>
        /// Song names in playlist order; play_music takes an index into this.
        /// </summary>
        public string[] Songs
        {
            get { return assets.Songs.Keys.ToArray(); }
        }

        /// <summary>
        /// Applies at once to the song that is playing.
        /// </summary>
        public int VolumeMusic
        {
            get { return volumeMusic; }
            set
            {
                volumeMusic = value;
                MediaPlayer.Volume = value / 10f;
            }
        }

        public int VolumeSfx
        {
            get { return volumeSfx; }
            set { volumeSfx = value; }
        }

        /// <summary>
        /// Moves on to the next song of the playlist once the one playing has ended.
        /// </summary>
        public void Update()
        {
            if (!isLooping && songIdx >= 0 && MediaPlayer.State == MediaState.Stopped)
                AdvanceAndUsePlaylist(true);
        }

        public void PlaySfx(string name)
        {
            assets.Sfx[name].Play(volumeSfx / 10f, 0f, 0f);
        }

        /// <summary>
        /// Goes back to playing the playlist, from the next song or, without advance, from the
        /// current one.
        /// </summary>
        public void AdvanceAndUsePlaylist(bool advance)
        {
            string[] songs = Songs;
            if (songs.Length == 0)
                return;

            if (advance || songIdx < 0)
                songIdx = (songIdx + 1) % songs.Length;

            isLooping = false;
            MediaPlayer.IsRepeating = false;
            MediaPlayer.Play(assets.Songs[songs[songIdx]]);
        }

        public void JustLoopThisSong(int idx)
        {
            songIdx = idx;
            isLooping = true;
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(assets.Songs[Songs[idx]]);
        }
    }
}
