/*
 * Menu page listing sixteen playable islands in two columns plus a return control. Each control
 * carries an id, the message it sends when chosen, its label and a second message string. ConnectV
 * and ConnectH wire up-down and left-right navigation between control ids. AddCanBeSelected
 * attaches a per-control callback and its Level; the callback rewrites the label and, in trial
 * mode, returns false for most levels. Back and the return control both send the same main-menu
 * message.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using RalneDor.Gamestates;
using RalneDor.Gfx;
using RalneDor.Data;
using System.Collections.Generic;
using RalneDor.Gameplay;

namespace RalneDor.Menus.Pages
{
    public class Page_ChooseLevel : Page
    {
        /// <summary>
        /// The levels dictionary must hold every game id used below; otherwise the indexer throws
        /// KeyNotFoundException while the page is being built.
        /// </summary>
        public Page_ChooseLevel(Assets assets, AudioMngr audio, Dictionary<string, Level> levels)
            : base(assets, audio, "choose_level", "rescue atlanteans")
        {
            // Controls are listed in menu order, not by island number: play_level_4 loads game_06,
            // for example, so the N in play_level_N is the control's position in the menu.
            AddControl(new Control(assets, this, "play_level_1", "set_level,game_01", "island 01", "set_bg,game_01"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_2", "set_level,game_02", "island 02", "set_bg,game_02"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_3", "set_level,game_03", "island 03", "set_bg,game_03"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_4", "set_level,game_06", "island 06", "set_bg,game_06"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_5", "set_level,game_10", "island 10", "set_bg,game_10"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_6", "set_level,game_04", "island 04", "set_bg,game_04"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_7", "set_level,game_05", "island 05", "set_bg,game_05"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_8", "set_level,game_16", "island 16", "set_bg,game_16"), Tags.Left, 0);
            AddControl(new Control(assets, this, "play_level_9", "set_level,game_14", "island 14", "set_bg,game_14"), Tags.Left, 0);

            AddControl(new Control(assets, this, "play_level_10", "set_level,game_08", "island 08", "set_bg,game_08"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_11", "set_level,game_07", "island 07", "set_bg,game_07"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_12", "set_level,game_11", "island 11", "set_bg,game_11"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_13", "set_level,game_09", "island 09", "set_bg,game_09"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_14", "set_level,game_12", "island 12", "set_bg,game_12"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_15", "set_level,game_15", "island 15", "set_bg,game_15"), Tags.Right, 0);
            AddControl(new Control(assets, this, "play_level_16", "set_level,game_13", "island 13", "set_bg,game_13"), Tags.Right, 0);

            AddControl(new Control(assets, this, "return", "to_menu_reset,main", "main menu", "set_bg,title_01"), Tags.Right, 1);
            
            // Each list gives the vertical neighbours of one column, from top to bottom.
            ConnectV(new string[] { "play_level_1", "play_level_2", "play_level_3", "play_level_4", "play_level_5", "play_level_6", "play_level_7", "play_level_8", "play_level_9" });
            ConnectV(new string[] { "play_level_10", "play_level_11", "play_level_12", "play_level_13", "play_level_14", "play_level_15", "play_level_16", "return" });

            ConnectH(new string[] { "play_level_1", "play_level_10" });
            ConnectH(new string[] { "play_level_2", "play_level_11" });
            ConnectH(new string[] { "play_level_3", "play_level_12" });
            ConnectH(new string[] { "play_level_4", "play_level_13" });
            ConnectH(new string[] { "play_level_5", "play_level_14" });
            ConnectH(new string[] { "play_level_6", "play_level_15" });
            ConnectH(new string[] { "play_level_7", "play_level_16" });
            // The left column has nine entries and the right only eight, so the last two left
            // entries both pair with return.
            ConnectH(new string[] { "play_level_8", "return"  });
            ConnectH(new string[] { "play_level_9", "return"  });

            // The back action sends the same message as the return control.
            SetUserBackSelected(backCallback, null);

            // Four levels, in slots 1, 3, 5 and 11, always show their score; the rest go through
            // the trial-mode check. The return control has no callback.
            AddCanBeSelected("play_level_1", LevelShowHighScore, levels["game_01"]);
            AddCanBeSelected("play_level_2", LevelLockedInTrialMode, levels["game_02"]);
            AddCanBeSelected("play_level_3", LevelShowHighScore, levels["game_03"]);
            AddCanBeSelected("play_level_4", LevelLockedInTrialMode, levels["game_06"]);
            AddCanBeSelected("play_level_5", LevelShowHighScore, levels["game_10"]);
            AddCanBeSelected("play_level_6", LevelLockedInTrialMode, levels["game_04"]);
            AddCanBeSelected("play_level_7", LevelLockedInTrialMode, levels["game_05"]);
            AddCanBeSelected("play_level_8", LevelLockedInTrialMode, levels["game_16"]);
            AddCanBeSelected("play_level_9", LevelLockedInTrialMode, levels["game_14"]);
            AddCanBeSelected("play_level_10", LevelLockedInTrialMode, levels["game_08"]);
            AddCanBeSelected("play_level_11", LevelShowHighScore, levels["game_07"]);
            AddCanBeSelected("play_level_12", LevelLockedInTrialMode, levels["game_11"]);
            AddCanBeSelected("play_level_13", LevelLockedInTrialMode, levels["game_09"]);
            AddCanBeSelected("play_level_14", LevelLockedInTrialMode, levels["game_12"]);
            AddCanBeSelected("play_level_15", LevelLockedInTrialMode, levels["game_15"]);
            AddCanBeSelected("play_level_16", LevelLockedInTrialMode, levels["game_13"]);


        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset,main");
        }

        /// <summary>
        /// Each reset moves the focus back to the first island.
        /// </summary>
        public override void Reset()
        {
            SetAsCurrent("play_level_1", true);
        }

        /// <summary>
        /// The label is NiceName, followed by " = " and the high score when that score is 0 or
        /// more; a negative score leaves just the name. Always returns true.
        /// </summary>
        private bool LevelShowHighScore(Control control, object data)
        {
            Level level = (Level)data;

            if (level.HighScore >= 0)
                control.Text = level.NiceName + " = " + level.HighScore.ToString();
            else
                control.Text = level.NiceName;

            return true;
        }

        /// <summary>
        /// In trial mode the label is only the name and the result is false, since
        /// !Guide.IsTrialMode is false on that path; outside trial mode it behaves like
        /// LevelShowHighScore.
        /// </summary>
        private bool LevelLockedInTrialMode(Control control, object data)
        {
            if (!Guide.IsTrialMode)
                return LevelShowHighScore(control, data);

            Level level = (Level)data;
            control.Text = level.NiceName;
            return !Guide.IsTrialMode;
        }
    }
}
