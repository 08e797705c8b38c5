/*
 * Trial notice page. It draws its fixed text from y 96 and offers two controls: buy, which posts
 * buy, and continue, which posts a return to the main menu. Back does the same as continue, and
 * Reset selects continue.
 */
using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Shown after the title in trial mode: says what the trial holds and offers to buy the game.
    /// </summary>
    public class Page_TrialMode : Page
    {
        private string[] lines = new string[] {
            "this is the trial version.",
            "islands 1, 3, 5 and 11 and",
            "all six tutorials are open.",
            "the other twelve islands",
            "open when you buy the game." };

        public Page_TrialMode(Assets assets, AudioMngr audio)
            : base(assets, audio, "trial_mode", "trial mode")
        {
            // The last argument is tied to the text: the five lines give 6. Adding or removing a
            // line changes this value too.
            AddControl(new Control(assets, this, "buy", "buy", "buy the game"), Tags.Left, lines.Length + 1);
            AddControl(new Control(assets, this, "continue", "to_menu,main", "continue"), Tags.Left, 0);
            ConnectV("buy", "continue");

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu,main");
        }

        public override void Reset()
        {
            SetAsCurrent("continue");
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            RenderLines(gfx, lines, 96);
        }
    }
}
