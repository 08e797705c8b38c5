/*
 * Runs the game twice; the second run keeps the save folder and reads back the island list, music
 * volume and screen size.
 */
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// High scores and options kept on the main player's storage across starts.
    /// </summary>
    public class SaveTests
    {
        /// <summary>
        /// Opens the island list, backs out with b, opens the page showing music volume and records
        /// a look.
        /// </summary>
        private const string CheckAfterStart = GameRun.ToMainMenu + "down\na\nb\ndown\ndown\ndown\na\nlook\n";

        [Fact]
        public void ScoresVolumeAndScreenPresetComeBackOnTheNextStart()
        {
            GameRun.Play(GameRun.ToMainMenu + GameRun.Repeat("down\n", 4) + "a\nright\nb\nup\na\ndown\na\nb\nup\na\nup\na\n");
            string output = GameRun.Play(CheckAfterStart, true);

            Assert.Contains("=[ island 1 = 0 ]=", output);
            Assert.Contains("=[ music volume: 9 ]=", output);
            Assert.Contains("sprite target 256x256 dest 192,112,256,256", GameRun.Looks(output)[0]);
        }

        [Fact]
        public void ADamagedFileLeavesTheDefaults()
        {
            // The last line lacks its value, and neither complete line above it is applied: the
            // default volume 8 stays and no score shows.
            GameRun.WriteSave("int,volume_music,9\nscore,game_01,12\nscore,game_01");
            string output = GameRun.Play(CheckAfterStart, true);

            Assert.Contains("=[ island 1 ]=", output);
            Assert.Contains("=[ music volume: 8 ]=", output);
        }
    }
}
