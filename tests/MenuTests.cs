/*
 * Opens each main-menu page through the real game by counting down presses from play tutorials,
 * then checks the printed text, look sprites, and state such as trial mode. One down reaches the
 * island list, two high scores, three graphics, four audio, five credits and six the purchase
 * page.
 */
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// Each front-end page doing its job, played through the real game.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void IslandListSkipsLockedIslandsAndShowsTheHighlightedOneBehind()
        {
            // The two looks come before and after one down press on the island list.
            string output = GameRun.Play(GameRun.ToMainMenu + "down\na\nwait 2\nlook\ndown\nwait 2\nlook\na\nwait 20\n");

            Assert.Contains("=[ island 1 ]=", output);
            // Island 2 is printed in the (128,128,128,255) colour, and the highlight passes over
            // it to island 3, whose text then shows.
            Assert.Contains("(128,128,128,255) island 2", output);
            Assert.Contains("=[ island 3 ]=", output);
            Assert.Contains("i wonder how those trees affect the", output);
            var looks = GameRun.Looks(output);
            // The picture behind the list follows the highlighted island, so the two looks differ.
            Assert.NotEqual(looks[0], looks[1]);
        }

        [Fact]
        public void PadRightFromIslandOneReachesTheOpenIslandElevenPastTheLockedOnes()
        {
            // One right press from island 1 highlights island 11, past the locked islands between.
            string output = GameRun.Play(GameRun.ToMainMenu + "down\na\nwait 2\nright\nwait 2\na\nwait 20\n");

            Assert.Contains("=[ island 11 ]=", output);
            Assert.Contains("if i was was an atlantean, i'd learn to", output);
        }

        [Fact]
        public void GraphicsPageTogglesSmoothPixelsAndChangesTheStretchRectangle()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + "down\ndown\ndown\na\nlook\na\ndown\na\nlook\ndown\na\nlook\n");

            Assert.Contains("smooth pixels: on", output);
            var looks = GameRun.Looks(output);
            // Each look records the 256x256 render target drawn at a new size and offset: 80 + 480
            // + 80, 192 + 256 + 192 and 196 + 248 + 196 all make 640, and the heights each total
            // 480.
            Assert.Contains("sprite target 256x256 dest 80,0,480,480", looks[0]);
            Assert.Contains("sprite target 256x256 dest 192,112,256,256", looks[1]);
            Assert.Contains("sprite target 256x256 dest 196,116,248,248", looks[2]);
        }

        [Fact]
        public void AudioPageSetsTheVolumesAndPlaysTheChosenSong()
        {
            // Four downs open the audio page, where right raises the music volume from its default
            // of 8 to 9.
            string output = GameRun.Play(GameRun.ToMainMenu + GameRun.Repeat("down\n", 4) + "a\nright\ndown\nleft\ndown\nright\na\n");

            Assert.Contains("music volume: 9", output);
            Assert.Contains("sfx menu_select_pos 0.7", output);
            // MediaPlayer.Play prints "song NAME VOLUME", so 0.9 is music volume 9; the chosen
            // song plays straight after the menu sound, whose 0.7 follows the left press.
            Assert.Contains("sfx menu_select_pos 0.7\nsong song_02 0.9", output);
        }

        [Fact]
        public void CreditsShowWhoMadeTheGame()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + GameRun.Repeat("down\n", 5) + "a\n");

            Assert.Contains("game by alex doe", GameRun.LastScreen(output));
        }

        [Fact]
        public void HighScoresListEveryIslandAndClearScoresSetsThemBack()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + "down\ndown\na\nup\na\n");

            // With no save, every island from 1 to 16 shows ? in place of a score.
            for (int i = 1; i <= 16; i++)
                Assert.Contains("Orange island " + i + " = ?", output);
            // After up and a, the last screen shows island 16 with a score of 0.
            Assert.Contains("Yellow island 16 = 0", GameRun.LastScreen(output));
        }

        [Fact]
        public void BuyInTrialShowsTheMarketplaceAndTheGameStaysUnpaid()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + GameRun.Repeat("down\n", 6) + "a\nup\nup\nup\nup\nup\na\ndown\n");

            Assert.Contains("marketplace One:", output);
            // The marketplace shows, yet Guide still reports trial mode after the run.
            Assert.True(Guide.IsTrialMode);
            Assert.Contains("=[ island 3 ]=", GameRun.LastScreen(output));
        }

        [Fact]
        public void PauseResumesTheSameTurnAndQuitIslandReturnsToTheMainMenu()
        {
            string turn = "a\nwait 20\n" + GameRun.Click(7, 5) + "wait 100\na\nwait 20\n" + GameRun.Click(7, 5) + "wait 60\na\nwait 200\n";
            // Start pauses and a resumes the turn; start, down, a then quit the island.
            string output = GameRun.Play(GameRun.ToMainMenu + "down\na\na\nwait 20\n" + turn + "start\nwait 5\na\nwait 20\n" + "start\nwait 5\ndown\na\nwait 5\n");

            Assert.Contains("Yellow paused", output);
            // Only text after the resume entry counts, where the turn count must still be 24, not
            // 25.
            string afterResume = output.Substring(output.IndexOf("=[ resume ]="));
            Assert.Contains("turns left: 24", afterResume);
            Assert.DoesNotContain("turns left: 25", afterResume);
            Assert.Contains("=[ play tutorials ]=", GameRun.LastScreen(output));
        }
    }
}
