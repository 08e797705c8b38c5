using System;
using System.IO;
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// Each tutorial started from the tutorial list and played by its script, typed as a player
    /// types it (Tutorials/tut_0N.txt), to "tutorial completed" and back to the list, showing on
    /// the way what its map is made to show.
    /// </summary>
    public class TutorialTests
    {
        [Theory]
        [InlineData(0, "sfx game_char_drown")]
        [InlineData(1, "sfx game_char_drown")]
        [InlineData(2, "sfx game_char_rescue")]
        [InlineData(3, "final score: 3400")]
        [InlineData(4, "sfx game_char_move")]
        [InlineData(5, "White score: 400")]
        public void TutorialPlaysToTheEndAndReturnsToTheList(int idx, string seen)
        {
            string input = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Tutorials", "tut_0" + idx + ".txt"));
            string output = GameRun.Play(input);

            Assert.Contains(seen, output);
            Assert.Contains("White tutorial completed", output);
            Assert.Contains("=[ tutorial " + (idx + 1) + " ]=", GameRun.LastScreen(output));
        }
    }
}
