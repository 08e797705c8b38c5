using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using RalneDor;
using RalneDor.BelrenexTrc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalneDor.Tests
{
    /// <summary>
    /// Plays the real game from typed input lines, as a player does from the README's start
    /// command, and answers what it printed.
    /// </summary>
    public static class GameRun
    {
        public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "ralnedor-tests-" + Environment.ProcessId);

        /// <summary>
        /// Title, then "continue" on the trial page: the main menu with "play tutorials" selected.
        /// </summary>
        public const string ToMainMenu = "wait 30\nstart\na\n";

        public static string Play(string input, bool keepSaves = false)
        {
            Terminal.Reset();
            if (!keepSaves && Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
            SaveDevice.Folder = SaveFolder;

            StringWriter output = new StringWriter();
            Terminal.In = new StringReader(input);
            Terminal.Out = output;
            using (RalneDorGame game = new RalneDorGame(new string[0]))
            {
                game.Run();
            }
            return output.ToString();
        }

        /// <summary>
        /// Puts a save file in place for the next Play that keeps saves.
        /// </summary>
        public static void WriteSave(string text)
        {
            Directory.CreateDirectory(SaveFolder);
            File.WriteAllText(Path.Combine(SaveFolder, BelrenexFile.FileName), text);
        }

        /// <summary>
        /// Points at tile (x, y) of the island, with the first screen preset, and clicks.
        /// </summary>
        public static string Click(int x, int y)
        {
            return "mouse " + (95 + 30 * x) + " " + (15 + 30 * y) + "\nclick\n";
        }

        public static string Repeat(string lines, int times)
        {
            StringBuilder all = new StringBuilder();
            for (int i = 0; i < times; i++)
                all.Append(lines);
            return all.ToString();
        }

        /// <summary>
        /// The sprites that each "look" line printed, one string of lines for each.
        /// </summary>
        public static List<string> Looks(string output)
        {
            List<string> looks = new List<string>();
            string current = null;
            foreach (string line in output.Split('\n'))
            {
                if (!line.StartsWith("sprite "))
                    current = null;
                else if (current == null)
                    looks.Add(current = line);
                else
                    looks[looks.Count - 1] = current = current + "\n" + line;
            }
            return looks;
        }

        /// <summary>
        /// The text on screen as last printed.
        /// </summary>
        public static string LastScreen(string output)
        {
            return output.Substring(output.LastIndexOf("-- frame", StringComparison.Ordinal));
        }
    }
}
