/*
 * Results page for a score that did not beat the level's best. One control returns to the main
 * menu, and the back input does the same. Once the caller has filled Level and JustScored, Render
 * writes the score just made against the level's stored high score.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Menu page shown after a level that did not beat its best score. The caller must set Level
    /// and JustScored before it renders.
    /// </summary>
    public class Page_NotNewHighScore : Page
    {
        /// <summary>
        /// While this is null, Render draws only the base page and skips all three score lines.
        /// </summary>
        public Gameplay.Level Level;
        public int JustScored;

        public Page_NotNewHighScore(Gfx.Assets assets, Data.AudioMngr audio)
            : base(assets, audio, "not_new_high_score", "")
        {
            AddControl(new Control(assets, this, "return", "to_menu,main", "main menu"), Tags.BottomRight);

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu,main");
        }

        public override void Reset()
        {
            SetAsCurrent("return");
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            if (Level == null)
                return;

            // The three lines are placed at y 108, then 144 after a 36-pixel gap, then 156. The
            // second and third lines differ only by 12.
            var xy = new Vector2(128, 108);
            Utils.Txt.DrawOutlinedStringC(gfx, font, "well played!", xy, Color.Yellow);
            xy.Y += 36;
            Utils.Txt.DrawOutlinedStringC(gfx, font, "you scored " + JustScored.ToString() + " on " + Level.NiceName, xy, Color.Orange);
            xy.Y += 12;
            Utils.Txt.DrawOutlinedStringC(gfx, font, "the high score stands at " + Level.HighScore.ToString(), xy, Color.Orange);
        }
    }
}
