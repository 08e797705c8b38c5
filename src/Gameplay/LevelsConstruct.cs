/*
 * Fills the caller's dictionary with the game's levels: one title level, six tutorial levels and
 * sixteen game levels, each keyed by its Id. Every level is built the same way: a new Level from
 * an id string and a display name, three map layers from a matching level_ class added in the
 * order Layer_0, Layer_1, Layer_2, and the tileset texture looked up by name from the assets.
 * Tutorial levels also get an index and a menu option name, and game levels get intro messages.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using RalneDor.Maps;

namespace RalneDor.Gameplay
{
    public class LevelsConstruct
    {
        /// <summary>
        /// Do must run once per dictionary: Dictionary.Add throws ArgumentException when a key is
        /// already present, so a second call on the same dictionary, or two levels with the same
        /// Id, fails partway through and leaves the dictionary holding the levels added before the
        /// clash.
        /// </summary>
        public static void Do(Gfx.Assets assets, Dictionary<string, Level> levels)
        {
            // One variable is reused for every level; each Level is a new object and the
            // dictionary keeps its own reference, so reassigning L does not disturb levels already
            // added.
            Level L;
            
            // ======================================
            // menu title

            L = new Level("title_01", "no nice name");
            // The title level gets layers and a tileset only; it sets no TutorialIdx,
            // MenuOptionName or IntroMsgs, so those keep whatever defaults Level gives them.
            L.OriginalLayers.Add(level_title.Layer_0);
            L.OriginalLayers.Add(level_title.Layer_1);
            L.OriginalLayers.Add(level_title.Layer_2);
            // Every level in this method uses the same tileset name, so giving one level different
            // art means changing its own line here.
            L.Tileset = assets.Tex("tileset_00");
            // Add is the last step for each level, so the dictionary only ever receives a level
            // whose fields are already filled in.
            levels.Add(L.Id, L);
            
            // ======================================
            // tutorial

            L = new Level("tut_00", "tut_00");
            // TutorialIdx counts from 0 while the menu option number counts from 1: tut_00 pairs
            // index 0 with play_level_1, and tut_05 pairs index 5 with play_level_6.
            L.TutorialIdx = 0; L.MenuOptionName = "play_level_1";
            // Each tutorial takes its three layers from the level_tut_ class with the same number
            // as its id.
            L.OriginalLayers.Add(level_tut_00.Layer_0);
            L.OriginalLayers.Add(level_tut_00.Layer_1);
            L.OriginalLayers.Add(level_tut_00.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            levels.Add(L.Id, L);

            // Each later tutorial repeats the steps of tut_00; only the id, index, menu option
            // name and layer class change.
            L = new Level("tut_01", "tut_01");
            L.TutorialIdx = 1; L.MenuOptionName = "play_level_2";
            L.OriginalLayers.Add(level_tut_01.Layer_0);
            L.OriginalLayers.Add(level_tut_01.Layer_1);
            L.OriginalLayers.Add(level_tut_01.Layer_2);
            L.Tileset = assets.Tex("tileset_00");   
            levels.Add(L.Id, L);

            L = new Level("tut_02", "tut_02");
            L.TutorialIdx = 2; L.MenuOptionName = "play_level_3";
            L.OriginalLayers.Add(level_tut_02.Layer_0);
            L.OriginalLayers.Add(level_tut_02.Layer_1);
            L.OriginalLayers.Add(level_tut_02.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            levels.Add(L.Id, L);

            L = new Level("tut_03", "tut_03");
            L.TutorialIdx = 3; L.MenuOptionName = "play_level_4";
            L.OriginalLayers.Add(level_tut_03.Layer_0);
            L.OriginalLayers.Add(level_tut_03.Layer_1);
            L.OriginalLayers.Add(level_tut_03.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            levels.Add(L.Id, L);

            L = new Level("tut_04", "tut_04");
            L.TutorialIdx = 4; L.MenuOptionName = "play_level_5";
            L.OriginalLayers.Add(level_tut_04.Layer_0);
            L.OriginalLayers.Add(level_tut_04.Layer_1);
            L.OriginalLayers.Add(level_tut_04.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            levels.Add(L.Id, L);

            L = new Level("tut_05", "tut_05");
            L.TutorialIdx = 5; L.MenuOptionName = "play_level_6";
            L.OriginalLayers.Add(level_tut_05.Layer_0);
            L.OriginalLayers.Add(level_tut_05.Layer_1);
            L.OriginalLayers.Add(level_tut_05.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            levels.Add(L.Id, L);

            // ======================================
            // game

            L = new Level("game_01", "island 1");
            // Game levels set no TutorialIdx or MenuOptionName, unlike the tutorials above.
            L.OriginalLayers.Add(level_01.Layer_0);
            L.OriginalLayers.Add(level_01.Layer_1);
            L.OriginalLayers.Add(level_01.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            // Each IntroMsgs array has two entries: a message whose lines are split with \n, then
            // the option string "top,osd_off", which is the same for every game level.
            L.IntroMsgs = new string[]
            {
                "here you can see that not all atlanteans\nare created equal.\n",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_02", "island 2");
            L.OriginalLayers.Add(level_02.Layer_0);
            L.OriginalLayers.Add(level_02.Layer_1);
            L.OriginalLayers.Add(level_02.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "those boats look interesting... if only\nthe atlanteans could reach them. maybe\nwith time, or perhaps you can hurry them?",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_03", "island 3");
            L.OriginalLayers.Add(level_03.Layer_0);
            L.OriginalLayers.Add(level_03.Layer_1);
            L.OriginalLayers.Add(level_03.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "i wonder how those trees affect the\natlanteans? and more importantly, how\ndoes flooding affect the trees?",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            // Display names do not follow id order: game_04 is "island 6" and game_06 is "island
            // 4", so neither value can be derived from the other.
            L = new Level("game_04", "island 6");
            L.OriginalLayers.Add(level_04.Layer_0);
            L.OriginalLayers.Add(level_04.Layer_1);
            L.OriginalLayers.Add(level_04.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "sometimes you may just want to remove\nfeatures. you can do ingenious things with\nyour powers if you can be bothered",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_05", "island 7");
            L.OriginalLayers.Add(level_05.Layer_0);
            L.OriginalLayers.Add(level_05.Layer_1);
            L.OriginalLayers.Add(level_05.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            // A double \n\n in a message puts an empty line between its two parts.
            L.IntroMsgs = new string[]
            {
                "if the atlanteans are so stupid, why did\nthey choose to live on a dangerous island?\n\nsome people, eh?",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_06", "island 4");
            L.OriginalLayers.Add(level_06.Layer_0);
            L.OriginalLayers.Add(level_06.Layer_1);
            L.OriginalLayers.Add(level_06.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "so near and yet so far.\n\nhave the atlanteans on those islands ever\nmet?",
                "top,osd_off",
            };
            levels.Add(L.Id, L);
            
            L = new Level("game_07", "island 11");
            L.OriginalLayers.Add(level_07.Layer_0);
            L.OriginalLayers.Add(level_07.Layer_1);
            L.OriginalLayers.Add(level_07.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "if i was was an atlantean, i'd learn to\nswim. in this game they haven't yet. how\nunfair was that?",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_08", "island 10");
            L.OriginalLayers.Add(level_08.Layer_0);
            L.OriginalLayers.Add(level_08.Layer_1);
            L.OriginalLayers.Add(level_08.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "q: why do all pascal programmers want to live\non atlantis?\n\na: because it is below c level",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            // The message for game_09 is the last written-out intro text; from game_10 onward the
            // first entry is just "level" followed by the level number.
            L = new Level("game_09", "island 13");
            L.OriginalLayers.Add(level_09.Layer_0);
            L.OriginalLayers.Add(level_09.Layer_1);
            L.OriginalLayers.Add(level_09.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "could this really be the last level?\ncould it really? really?\n\noh, it is :( hope you had fun!",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_10", "island 5");
            L.OriginalLayers.Add(level_10.Layer_0);
            L.OriginalLayers.Add(level_10.Layer_1);
            L.OriginalLayers.Add(level_10.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 10",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_11", "island 12");
            L.OriginalLayers.Add(level_11.Layer_0);
            L.OriginalLayers.Add(level_11.Layer_1);
            L.OriginalLayers.Add(level_11.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 11",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_12", "island 14");
            L.OriginalLayers.Add(level_12.Layer_0);
            L.OriginalLayers.Add(level_12.Layer_1);
            L.OriginalLayers.Add(level_12.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 12",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_13", "island 16");
            L.OriginalLayers.Add(level_13.Layer_0);
            L.OriginalLayers.Add(level_13.Layer_1);
            L.OriginalLayers.Add(level_13.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 13",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_14", "island 9");
            L.OriginalLayers.Add(level_14.Layer_0);
            L.OriginalLayers.Add(level_14.Layer_1);
            L.OriginalLayers.Add(level_14.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 14",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            L = new Level("game_15", "island 15");
            L.OriginalLayers.Add(level_15.Layer_0);
            L.OriginalLayers.Add(level_15.Layer_1);
            L.OriginalLayers.Add(level_15.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 15",
                "top,osd_off",
            };
            levels.Add(L.Id, L);

            // With game_16 as "island 8", the sixteen display names cover island 1 to island 16
            // once each, only in a different order from the ids.
            L = new Level("game_16", "island 8");
            L.OriginalLayers.Add(level_16.Layer_0);
            L.OriginalLayers.Add(level_16.Layer_1);
            L.OriginalLayers.Add(level_16.Layer_2);
            L.Tileset = assets.Tex("tileset_00");
            L.IntroMsgs = new string[]
            {
                "level 16",
                "top,osd_off",
            };
            // This call adds 23 entries in all: 1 title, 6 tutorial and 16 game levels.
            levels.Add(L.Id, L);
        }
    }
}
