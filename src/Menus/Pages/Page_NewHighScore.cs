/*
 * Shows the new-high-score screen: the level's NiceName and HighScore, then either the previous
 * best or a line saying none existed, with one control that leads back to the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Menus.Pages
{
    public class Page_NewHighScore : Page
    {
        public Gameplay.Level Level;
        /// <summary>
        /// Level and PreviousBestScore must be set before Render; a negative PreviousBestScore
        /// means there was no earlier score, while 0 still counts as one.
        /// </summary>
        public int PreviousBestScore;

        public Page_NewHighScore(Gfx.Assets assets, Data.AudioMngr audio)
            : base(assets, audio, "new_high_score", "")
        {
            AddControl(new Control(assets, this, "return", "to_menu,main", "main menu"), Tags.BottomRight);
        }

        public override void Reset()
        {
            SetAsCurrent("return");
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            // Text rows start at y 108 and move down 12, then 24, then 12, giving rows at 108,
            // 120, 144 and 156.
            var xy = new Vector2(128, 108);

            Utils.Txt.DrawOutlinedStringC(gfx, font, "congratulations!", xy, Color.Yellow);
            xy.Y += 12;

            Utils.Txt.DrawOutlinedStringC(gfx, font, "you got a new high score!", xy, Color.Orange);
            xy.Y += 24;

            Utils.Txt.DrawOutlinedStringC(gfx, font, "you scored " + Level.HighScore.ToString() + " on " + Level.NiceName, xy, Color.Orange);
            xy.Y += 12;

            if (PreviousBestScore >= 0)
            {
                Utils.Txt.DrawOutlinedStringC(gfx, font, "the previous highest was " + PreviousBestScore.ToString(), xy, Color.Orange);
                xy.Y += 12;
            }
            else
            {
                Utils.Txt.DrawOutlinedStringC(gfx, font, "there was no previous high score", xy, Color.Orange);
                xy.Y += 12;
            }
        }
    }
}
