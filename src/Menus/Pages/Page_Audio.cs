/*
 * Shows and changes the music and effects volumes and picks a song to play. CanBeSelected
 * callbacks, run by the base page on every Update and Render, rewrite the text and A message of
 * the volume and song entries from the audio manager's current values. After the base handling,
 * left and right either post a clamped volume message on a volume entry or rotate songIdx on the
 * song entry.
 */
using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Audio options. Left and right change the two volumes (A steps up, wrapping to 0 after 10)
    /// and pick which song the song entry shows; A on the song entry plays it. Leaving the page
    /// restarts the playlist.
    /// </summary>
    public class Page_Audio : Page
    {
        private const int MaxVolume = 10;
        private int songIdx;

        public Page_Audio(Assets assets, AudioMngr audio, Options options)
            : base(assets, audio, "audio", "audio options")
        {
            AddControl(new Control(assets, this, "music", "", "music volume"), Tags.Left, 0);
            AddControl(new Control(assets, this, "sfx", "", "effects volume"), Tags.Left, 0);
            AddControl(new Control(assets, this, "song", "", "song"), Tags.Left, 1);
            AddControl(new Control(assets, this, "return", "to_menu_reset_save_restart_music,main", "main menu"), Tags.BottomRight);
            // Only vertical links exist, so the base Update's left and right moves find no
            // neighbour and leave the selection alone, which frees those keys for changing values.
            ConnectV("music", "sfx", "song", "return");

            AddCanBeSelected("music", Volume, "music");
            AddCanBeSelected("sfx", Volume, "sfx");
            AddCanBeSelected("song", Song, null);

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset_save_restart_music,main");
        }

        public override void Reset()
        {
            SetAsCurrent("music");
        }

        public override void Update(Data.Update update, List<string> messages)
        {
            base.Update(update, messages);

            UserInput input = update.Input.Main;
            int step = 0;
            if (input.IsPressedOrRepeated(UserInput.Inputs.MenuLeft))
                step = -1;
            else if (input.IsPressedOrRepeated(UserInput.Inputs.MenuRight))
                step = 1;
            if (step == 0 || current == null)
                return;

            if (current.Name == "music" || current.Name == "sfx")
            {
                bool music = current.Name == "music";
                int volume = music ? audio.VolumeMusic : audio.VolumeSfx;
                // The value is clamped rather than wrapped: at 10, right computes 10, which equals
                // the volume, so nothing is posted. The new value reaches the audio manager only
                // through the message.
                int next = System.Math.Max(0, System.Math.Min(MaxVolume, volume + step));
                if (next != volume)
                    messages.Add((music ? "volume_music," : "volume_sfx,") + next.ToString());
            }
            else if (current.Name == "song" && SongCount() > 0)
            {
                // Adding SongCount keeps the sum non-negative: with 3 songs, left from 0 gives (0
                // - 1 + 3) % 3 = 2.
                songIdx = (songIdx + step + SongCount()) % SongCount();
                audio.PlaySfx("menu_select_pos");
            }
        }

        private int SongCount()
        {
            return audio.Songs == null ? 0 : audio.Songs.Length;
        }

        /// <summary>
        /// data is "music" or "sfx". The message steps the volume up by one, wrapping to 0.
        /// </summary>
        private bool Volume(Control control, object data)
        {
            bool music = (string)data == "music";
            int volume = music ? audio.VolumeMusic : audio.VolumeSfx;
            control.Text = (music ? "music volume: " : "effects volume: ") + volume.ToString();
            // Example: at volume 10 the message carries (10 + 1) % 11 = 0.
            control.Message = (music ? "volume_music," : "volume_sfx,") + ((volume + 1) % (MaxVolume + 1)).ToString();
            return true;
        }

        private bool Song(Control control, object data)
        {
            // Returning false greys the entry and makes moves skip it, so Down from the effects
            // entry goes straight to the main menu entry.
            if (SongCount() == 0)
            {
                control.Text = "song: none";
                return false;
            }
            // Keeps the index in range if the song list has shrunk.
            songIdx %= SongCount();
            control.Text = "song: " + audio.Songs[songIdx];
            control.Message = "play_music," + songIdx.ToString();
            return true;
        }
    }
}
