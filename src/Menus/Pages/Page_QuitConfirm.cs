/*
 * Quit confirmation page. yes posts quit, while no and the back input both post a return to a
 * reset main menu. Reset selects no, so accepting at once leads back to the menu rather than
 * exiting.
 */
using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Asks before quitting the game. Backing out counts as "no".
    /// </summary>
    public class Page_QuitConfirm : Page
    {
        public Page_QuitConfirm(Assets assets, AudioMngr audio)
            : base(assets, audio, "quit_confirm", "really exit?")
        {
            AddControl(new Control(assets, this, "yes", "quit", "yes"), Tags.Left, 1);
            AddControl(new Control(assets, this, "no", "to_menu_reset,main", "no"), Tags.Left, 0);
            ConnectV("yes", "no");

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset,main");
        }

        public override void Reset()
        {
            SetAsCurrent("no");
        }
    }
}
