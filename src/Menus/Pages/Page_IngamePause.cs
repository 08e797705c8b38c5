/*
 * Pause page with two stacked controls: resume posts ingame_close_menus_save and quit posts
 * ingame_quit_save. The back input acts like resume. Render lays a translucent black box first and
 * draws the base page over it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Pause menu drawn over the island being played, on a translucent black box.
    /// </summary>
    public class Page_IngamePause : Page
    {
        public Page_IngamePause(Assets assets, AudioMngr audio, Options options)
            : base(assets, audio, "ingame_pause", "paused")
        {
            AddControl(new Control(assets, this, "resume", "ingame_close_menus_save", "resume"), Tags.Left, 1);
            AddControl(new Control(assets, this, "quit", "ingame_quit_save", "quit island"), Tags.Left, 0);
            ConnectV("resume", "quit");

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            // This matches the resume control, so backing out of the pause closes the menus with
            // the same save message.
            Messages.Add("ingame_close_menus_save");
        }

        public override void Reset()
        {
            SetAsCurrent("resume");
        }

        public override void Render(Gfx.Data gfx)
        {
            // The box is drawn before base.Render so the title and controls sit on top of it. An
            // alpha of 160 out of 255 leaves the island partly visible through it.
            gfx.CurrentSprites.Batch.Draw(assets.Tex("white"), new Rectangle(16, 60, 224, 84), new Color(0, 0, 0, 160));
            base.Render(gfx);
        }
    }
}
