/*
 * Plays from the title through the trial page to the main menu's last item, answers the exit
 * question, and checks the texts printed on the way.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// The start: title, trial page, main menu, and exit.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TitleTrialPageMainMenuAndExit()
        {
            string output = GameRun.Play("wait 30\nstart\nwait 10\n" + "a\n" + GameRun.Repeat("down\n", 7) + "right\na\nup\na\nwait 50\n");

            Assert.Contains("White = ralnedor =", output);
            Assert.Contains("White press start", output);
            Assert.Contains("trial mode", output);
            Assert.Contains("=[ continue ]=", output);
            Assert.Contains("=[ play tutorials ]=", output);
            Assert.Contains("really exit?", output);
            Assert.Contains("=[ yes ]=", output);
            // The waits alone total 90 frames, so fewer than 70 frames means play stopped at yes
            // before the input ran out.
            Assert.True(Terminal.Frame < 70, "the game went on after \"yes\"");
        }
    }
}
