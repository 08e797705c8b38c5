using System;
using System.IO;
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// Each tutorial started from the tutorial list and played by its script, typed as a player
    /// types it (Tutorials/tut_0N.txt), to "tutorial completed" and back to the list.
    /// </summary>
    public class TutorialTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(4)]
        [InlineData(5)]
        public void TutorialPlaysToTheEndAndReturnsToTheList(int idx)
        {
            string input = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Tutorials", "tut_0" + idx + ".txt"));
            string output = GameRun.Play(input);

            Assert.Contains("White tutorial completed", output);
            Assert.Contains("=[ tutorial " + (idx + 1) + " ]=", GameRun.LastScreen(output));
        }
    }
}
