/*
 * Builds the main menu's controls once in the constructor, then the overrides take over: Open
 * repositions and links them for the current trial state, Reset picks the first highlighted entry,
 * and the back input runs backCallback. The buy entry's label and selectability come from
 * BuyCanBeSelected, which reads the trial flag and the main player's profile each time it runs.
 */
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;
using RalneDor.Gfx;
using RalneDor.BelrenexTrc;
using RalneDor.Data;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// The main menu. Its layout is redone on every open, with the buy entry shown only in trial
    /// mode.
    /// </summary>
    public class Page_Main : Page
    {
        public Page_Main( Assets assets, AudioMngr audio, BelrenexGamers belrenexGamers )
            : base(assets, audio, "main", "main menu")
        {
            bool isTrial = Guide.IsTrialMode;

            // The first string is the key used later in Controls, ConnectH and ConnectV. The
            // second is a message in the same comma-separated form that backCallback adds, and the
            // third is the label.
            AddControl(new Control(assets, this, "play_tutorial", "to_menu,choose_tutorial", "play tutorials"), Tags.Left, 2);
            AddControl(new Control(assets, this, "choose_level", "to_menu,choose_level", "rescue atlanteans", "set_bg,title_01"), Tags.Left, 0);
            AddControl(new Control(assets, this, "high_scores", "to_menu,high_scores", "high scores"), Tags.Left, 0);
            AddControl(new Control(assets, this, "options", "to_menu,options", "graphics options"), Tags.Left, 1);
            AddControl(new Control(assets, this, "audio", "to_menu,audio", "audio options"), Tags.Left, 0);
            AddControl(new Control(assets, this, "credits", "to_menu,credits", "credits"), Tags.Left, 0);
            AddControl(new Control(assets, this, "buy", "buy", "buy"), Tags.Left, 0);
            AddCanBeSelected("buy", BuyCanBeSelected, belrenexGamers);

            AddControl(new Control(assets, this, "quit", "to_menu,quit_confirm", "exit"), Tags.BottomRight, 0);

            SetUserBackSelected(backCallback, null);
        }

        /// <summary>
        /// Rows sit 12 apart, and without buy every row drops by 12 so the column still ends at
        /// 192. With buy, tutorial is at 120, credits at 180 and buy at 192; without it, tutorial
        /// is at 132 and credits at 192.
        /// </summary>
        void TweakLayout(bool allowBuyOption)
        {
            var yOffset = allowBuyOption ? 0 : 12;

            Controls["play_tutorial"].Xy.Y = 120 + yOffset;
            Controls["choose_level"].Xy.Y = 132 + yOffset;
            Controls["high_scores"].Xy.Y = 144 + yOffset;
            Controls["options"].Xy.Y = 156 + yOffset;
            Controls["audio"].Xy.Y = 168 + yOffset;
            Controls["credits"].Xy.Y = 180 + yOffset;
            // Buy is moved off screen rather than removed, and the else branch leaves it out of
            // the vertical chain so it cannot be reached.
            Controls["buy"].Xy.Y = allowBuyOption ? 192 : -1000;

            // Every left-column row links sideways to quit.
            ConnectH("play_tutorial", "quit");
            ConnectH("choose_level", "quit");
            ConnectH("high_scores", "quit");
            ConnectH("options", "quit");
            ConnectH("audio", "quit");
            ConnectH("credits", "quit");

            if (allowBuyOption)
            {
                ConnectV("choose_level", "quit");
                ConnectV("play_tutorial", "choose_level", "high_scores", "options", "audio", "credits", "buy");
                ConnectH("buy", "quit");
            }
            else
            {
                ConnectV("choose_level", "quit");
                ConnectV("credits", "credits");
                ConnectV("play_tutorial", "choose_level", "high_scores", "options", "audio", "credits");                
            }
        }

        void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset,title");
        }

        /// <summary>
        /// Trial mode is read on every open, so the layout follows a purchase made while the menu
        /// was closed.
        /// </summary>
        public override void Open()
        {
            TweakLayout(Guide.IsTrialMode);
        }

        /// <summary>
        /// In trial the first highlighted entry is the tutorial, otherwise the level choice.
        /// </summary>
        public override void Reset()
        {
            if (Guide.IsTrialMode)
                SetAsCurrent("play_tutorial", true);
            else
                SetAsCurrent("choose_level", true);
        }

        /// <summary>
        /// Returns true only when the game is in trial mode, the main player index is valid, that
        /// player is signed in and the profile may buy content. Each failing case sets a label
        /// saying why.
        /// </summary>
        bool BuyCanBeSelected(Control control, object data)
        {
            if (!Guide.IsTrialMode)
            {
                control.Text = "bought! thank you!";
                return false;
            }

            control.Text = "buy";

            // The data is the BelrenexGamers instance passed to AddCanBeSelected in the constructor.
            BelrenexGamers  belrenexGamers  = (BelrenexGamers)data;
            BelrenexGamer   belrenexGamer   = belrenexGamers.GetPlayer(BelrenexMiscData.MainPlayerIdx);

            if (!Guide.IsTrialMode)
            {
                control.Text = "buy (already bought)";
                return false;
            }
            if (!BelrenexMiscData.MainPlayerIdxValid)
            {
                control.Text = "buy (no player in control)";
                return false;
            }
            if (belrenexGamer == null) 
            {
                control.Text = "buy (needs player to sign in)";
                return false;
            }
            if (!belrenexGamer.Gamer.Privileges.AllowPurchaseContent)
            {
                control.Text = "buy (this profile can't buy)";
                return false;
            }

            return true;
        }
    }
}
