/*
 * Shows the stored high score of sixteen levels in two columns on a menu page, with controls to
 * return to the main menu or clear the scores. The user's back input does the same as the return
 * control.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RalneDor.Data;
using RalneDor.Gameplay;
using RalneDor.Gfx;
using RalneDor.Utils;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Lists every island's best score, with an entry that clears them all.
    /// </summary>
    public class Page_HighScores : Page
    {
        private Dictionary<string, Level> levels;
        /// <summary>
        /// Keys into the levels dictionary, which must hold all sixteen or Render throws; their
        /// order sets the order on screen.
        /// </summary>
        private string[] levelNames = new string[] {"game_01","game_02","game_03","game_04","game_05","game_06","game_07","game_08",
            "game_09","game_10","game_11","game_12","game_13","game_14","game_15","game_16"};

        public Page_HighScores(Assets assets, AudioMngr audio, Dictionary<string, Level> levels) : base(assets, audio, "high_scores", "high scores")
        {
            AddControl(new Control(assets, this, "return", "to_menu_reset,main", "main menu"), Page.Tags.BottomRight, 0);
            AddControl(new Control(assets, this, "clear", "clear_scores", "clear scores"), Page.Tags.BottomRight, 0);
            // Places the clear control at a fixed vertical position of 220.
            Controls["clear"].Xy.Y = 220;
            ConnectV("clear", "return");
         
            this.levels = levels;

            SetUserBackSelected(backCallback, null);
        }


        /// <summary>
        /// Selection is reset to the return control before the message is posted, so the page opens
        /// on it next time.
        /// </summary>
        private void backCallback(List<string> Messages, Object data)
        {
            Reset();
            Messages.Add("to_menu_reset,main");
        }

        
        public override void Reset()
        {
            SetAsCurrent("return", true);
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            // The width of "=[ " serves as a side margin for both columns.
            int w =  (int)font.MeasureString("=[ ").X;
        
            for (int i = 0; i < levelNames.Length; i++)
            {
                Level level = levels[levelNames[i]];

                string s = level.NiceName + " = ";
                // A negative HighScore is shown as "?" in orange; zero or more shows the number in
                // yellow.
                s += (level.HighScore >= 0) ? level.HighScore.ToString() : "?";

                Color color = (level.HighScore >= 0) ? Color.Yellow : Color.Orange; 
                
                int w2 = (int)font.MeasureString(s).X;
            
                // Levels 0 to 8 form a left column starting at x = 24 + w, and levels 9 to 15 are
                // right-aligned to end at x = 232 − w. Rows are 12 pixels apart from y 96, so
                // index 8 sits at 192 and index 9 starts the right column at 96 again.
                Vector2 xy = new Vector2(((i < 9) ? (24 + w) : (232 - w - w2)), (i%9)*12 + 96);
                Utils.Txt.DrawOutlinedString(gfx, font, s, xy, color);
            }
        }
    }
}
