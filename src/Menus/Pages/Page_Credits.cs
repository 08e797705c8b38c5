/*
 * Credits page with one control, return, which posts a message to go back to a reset main menu.
 * The back input posts the same message, and Render draws the credit lines below whatever the base
 * page draws.
 */
using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Who made the game.
    /// </summary>
    public class Page_Credits : Page
    {
        private string[] lines = new string[] { "game by alex doe", "www.studio.example", "", "made with xna 3.1" };

        public Page_Credits(Assets assets, AudioMngr audio)
            : base(assets, audio, "credits", "credits")
        {
            AddControl(new Control(assets, this, "return", "to_menu_reset,main", "main menu"), Tags.BottomRight);

            // Backing out posts the same message as the return control, so both ways leave the
            // page alike.
            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset,main");
        }

        public override void Reset()
        {
            // Return is the page's only control, so every reset puts the cursor on it.
            SetAsCurrent("return");
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            RenderLines(gfx, lines, 108);
        }
    }
}
