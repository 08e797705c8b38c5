/*
 * Plays the whole game from typed input through GameRun.Play and checks what it printed: the
 * sprites of a look line, turn and score text, and the island list afterwards. Each test builds
 * one input string from GameRun.ToMainMenu, the island choice and tile clicks made with
 * GameRun.Click.
 */
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// Islands chosen from the list and played through the real game.
    /// </summary>
    public class IslandPlayTests
    {
        /// <summary>
        /// From the main menu, one down and a open the island list, and the further a presses, with
        /// waits between, start island 1.
        /// </summary>
        private const string IslandOne = GameRun.ToMainMenu + "down\na\na\nwait 20\na\nwait 20\n";

        /// <summary>
        /// Clicks carry no mouse line, so each reuses the last position, because Mouse reads where
        /// the last mouse line put it.
        /// </summary>
        private static readonly string ToTheEnd = GameRun.Repeat("click\nwait 30\n", 300);

        [Fact]
        public void IslandOnePlaysToItsEndAndTheListShowsTheScore()
        {
            // Click(7, 5) types "mouse 305 165" and Click(10, 3) types "mouse 395 105"; the
            // closing a, down, a bring back the island list that the last assert reads.
            string output = GameRun.Play(IslandOne + GameRun.Click(7, 5) + "wait 100\na\nwait 20\n" + GameRun.Click(10, 3) +
                "wait 60\na\nwait 200\nlook\n" + ToTheEnd + "a\ndown\na\n");

            // Looks groups each run of sprite lines; here only one look line is typed, after the
            // first turn.
            string firstTurn = GameRun.Looks(output)[0];
            Assert.Contains("sprite tilesets/tileset_00 dest 112,48,16,16 src 0,16,16,16 White", firstTurn);
            Assert.Contains("sprite tilesets/tileset_00 dest 160,48,16,16 src 128,64,16,16 White", firstTurn);
            Assert.Contains("White drop a meteor", output);
            Assert.Contains("White turns left: 24", output);
            Assert.Contains("White tidal wave!", output);
            Assert.Contains("island complete!", output);
            Assert.Contains("you got a new high score!", output);
            Assert.Contains("=[ island 1 = 0 ]=", GameRun.LastScreen(output));
        }

        [Fact]
        public void ALowerScoreLeavesTheHighScoreStanding()
        {
            // Keeping saves lets Play read this high score of 5000 instead of deleting it.
            GameRun.WriteSave("score,game_01,5000");
            string output = GameRun.Play(IslandOne + GameRun.Click(7, 5) + ToTheEnd, true);

            Assert.Contains("you scored 0 on island 1", output);
            Assert.Contains("the high score stands at 5000", output);
        }

        [Fact]
        public void OnIslandFiveAnAtlanteanBesideABoatBoardsItAndScores()
        {
            string output = GameRun.Play(GameRun.ToMainMenu + "down\na\ndown\ndown\na\na\nwait 20\n" + GameRun.Click(3, 10) +
                "wait 100\na\nwait 20\n" + GameRun.Click(1, 1) + "wait 60\na\nwait 400\n");

            Assert.Contains("sfx game_char_rescue", output);
            Assert.Contains("White score: 100", GameRun.LastScreen(output));
        }
    }
}
