using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using RalneDor.Data;
using RalneDor.Gfx;
using RalneDor.Utils;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// The "press start" screen. A, Start or a click goes on to the main menu, or first to the
    /// trial-mode page in trial mode.
    /// </summary>
    public class Page_Title : Page
    {
        private int timer;

        public Page_Title(Assets assets, AudioMngr audio)
            : base(assets, audio, "title", "")
        {
        }

        public override void Reset()
        {
            timer = 0;
        }

        public override void Update(Data.Update update, List<string> messages)
        {
            base.Update(update, messages);
            ++timer;

            UserInput input = update.Input.Main;
            UserMouse mouse = update.Input.Mouse;
            if (input.IsPressed(UserInput.Inputs.MenuAccept) || input.IsPressed(UserInput.Inputs.MenuActivate) ||
                (mouse.IsValid && mouse.IsPressed(UserMouse.Inputs.MenuActivate)))
                messages.Add(Guide.IsTrialMode ? "set_user_to_menu,trial_mode" : "set_user_to_menu,main");
        }

        public override void Render(Gfx.Data gfx)
        {
            base.Render(gfx);

            // Shown for 40 updates out of every 60.
            if (timer % 60 < 40)
                Txt.DrawOutlinedStringC(gfx, font, "press start", new Vector2(128, 150), Color.White);
        }
    }
}
