/*
 * Saves and loads island high scores and option values as text lines of kind, key and value
 * through EasyStorage's SaveDevice. ChooseStorage has to pick a device before Save writes
 * anything. Load checks every line before changing any level or option. After applying the lines,
 * Load passes the volume options on to AudioMngr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EasyStorage;
using Microsoft.Xna.Framework;
using RalneDor.Data;
using RalneDor.Gameplay;

namespace RalneDor.BelrenexTrc
{
    /// <summary>
    /// Keeps every island's high score and every option in one file on the main player's storage
    /// device, as lines of "kind,key,value".
    /// </summary>
    public class BelrenexFile
    {
        public const string FileName = "ralnedor.sav";

        public SaveDevice saveDevice;

        public BelrenexFile(Game game)
        {
            saveDevice = new SaveDevice(game);
            // The device is added to the game's components so the game runs it alongside its other
            // components.
            game.Components.Add(saveDevice);
        }

        /// <summary>
        /// The player whose pad passed the title becomes the main player, and storage is chosen
        /// for them.
        /// </summary>
        public void ChooseStorage(Data.Update update)
        {
            // The index is kept in BelrenexMiscData for other code to read, and the valid flag
            // marks it as chosen rather than the default PlayerIndex.One.
            BelrenexMiscData.MainPlayerIdx = update.Input.Main.Idx;
            BelrenexMiscData.MainPlayerIdxValid = true;
            saveDevice.PromptForDevice();
        }

        public void Save(Dictionary<string, Level> levels, Options options)
        {
            // With no device chosen, nothing is written and the scores and options live only in
            // memory.
            if (!saveDevice.HasValidStorageDevice)
                return;

            saveDevice.Save(FileName, stream =>
            {
                StreamWriter writer = new StreamWriter(stream);
                // Lines come out as scores, then flags, then numbers. A level "a" that has never
                // been scored writes "score,a,-1". A flag is written as "True" or "False", which
                // bool.TryParse accepts on load.
                foreach (Level level in levels.Values)
                    writer.WriteLine("score," + level.Id + "," + level.HighScore);
                foreach (KeyValuePair<string, bool> pair in options.Bools)
                    writer.WriteLine("bool," + pair.Key + "," + pair.Value);
                foreach (KeyValuePair<string, int> pair in options.Ints)
                    writer.WriteLine("int," + pair.Key + "," + pair.Value);
                // Flushing pushes the buffered lines into the stream before the callback returns.
                writer.Flush();
            });
        }

        /// <summary>
        /// The whole file is read before anything is applied, so a missing or damaged file leaves
        /// the defaults in place.
        /// </summary>
        public void Load(Dictionary<string, Level> levels, Options options, AudioMngr audio)
        {
            List<string[]> entries = new List<string[]>();
            try
            {
                saveDevice.Load(FileName, stream =>
                {
                    StreamReader reader = new StreamReader(stream);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] entry = line.Split(',');
                        // A line counts only if it has exactly three parts, a known kind, a key
                        // already present in the matching dictionary and a value that parses. For
                        // example, "int,volume_sfx,6" passes, but a level id that is not loaded
                        // rejects the whole file.
                        bool known = entry.Length == 3 && (
                            (entry[0] == "score" && levels.ContainsKey(entry[1]) && int.TryParse(entry[2], out _)) ||
                            (entry[0] == "bool" && options.Bools.ContainsKey(entry[1]) && bool.TryParse(entry[2], out _)) ||
                            (entry[0] == "int" && options.Ints.ContainsKey(entry[1]) && int.TryParse(entry[2], out _)));
                        if (!known)
                            throw new InvalidDataException(line);
                        entries.Add(entry);
                    }
                });
            }
            catch (Exception)
            {
                // Any exception ends Load here, whether it comes from the check above or from the
                // storage call itself, and leaves the audio volumes unchanged.
                return;
            }

            foreach (string[] entry in entries)
            {
                switch (entry[0])
                {
                    case "score": levels[entry[1]].HighScore = int.Parse(entry[2]); break;
                    case "bool": options.Bools[entry[1]] = bool.Parse(entry[2]); break;
                    case "int": options.Ints[entry[1]] = int.Parse(entry[2]); break;
                }
            }

            // AudioMngr copied the volumes when it was built, so the loaded values are pushed
            // again; setting VolumeMusic also sets MediaPlayer.Volume.
            audio.VolumeMusic = options.Ints["volume_music"];
            audio.VolumeSfx = options.Ints["volume_sfx"];
        }
    }
}
