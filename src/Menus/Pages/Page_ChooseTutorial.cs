using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gameplay;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Tutorial picker. Each entry is named by its level's MenuOptionName, so FrontEnd can select
    /// the tutorial just played, and shows that level as the backdrop while selected.
    /// </summary>
    public class Page_ChooseTutorial : Page
    {
        public Page_ChooseTutorial(Assets assets, AudioMngr audio, Dictionary<string, Level> levels)
            : base(assets, audio, "choose_tutorial", "tutorials")
        {
            List<string> names = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                Level level = levels["tut_0" + i];
                AddControl(new Control(assets, this, level.MenuOptionName, "set_level," + level.Id, "tutorial " + (i + 1), "set_bg," + level.Id), Tags.Left, 0);
                names.Add(level.MenuOptionName);
            }
            AddControl(new Control(assets, this, "return", "to_menu_reset,main", "main menu", "set_bg,title_01"), Tags.Left, 1);
            names.Add("return");
            ConnectV(names.ToArray());

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset,main");
        }

        public override void Reset()
        {
            SetAsCurrent("play_level_1", true);
        }
    }
}
