/*
 * Graphics options page. AddCanBeSelected attaches a callback to four of the controls. Each
 * callback reads the shared Options and rewrites its control's Text, and for smooth_pixels and
 * screen its Message too, so label and action follow the current setting. The two size controls
 * keep their fixed tweak_screen messages and only relabel. Leaving by the return control or by
 * back posts the same reset-and-save message to the main menu.
 */
using System.Collections.Generic;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Menus.Pages
{
    /// <summary>
    /// Graphics options. Each entry shows the current setting and its message is rewritten to
    /// change it, every update and render.
    /// </summary>
    public class Page_Options : Page
    {
        private Options options;

        public Page_Options(Assets assets, AudioMngr audio, Options options)
            : base(assets, audio, "options", "graphics options")
        {
            this.options = options;

            AddControl(new Control(assets, this, "smooth_pixels", "", "smooth pixels"), Tags.Left, 0);
            AddControl(new Control(assets, this, "screen", "", "screen"), Tags.Left, 0);
            AddControl(new Control(assets, this, "size_down", "tweak_screen,-1", "screen size -"), Tags.Left, 1);
            AddControl(new Control(assets, this, "size_up", "tweak_screen,1", "screen size +"), Tags.Left, 0);
            AddControl(new Control(assets, this, "return", "to_menu_reset_save,main", "main menu"), Tags.BottomRight);
            ConnectV("smooth_pixels", "screen", "size_down", "size_up", "return");

            // The last argument reaches the callback as data. Only the size controls pass one, and
            // ScreenSize uses it as the label prefix.
            AddCanBeSelected("smooth_pixels", SmoothPixels, null);
            AddCanBeSelected("screen", Screen, null);
            AddCanBeSelected("size_down", ScreenSize, "screen size - ");
            AddCanBeSelected("size_up", ScreenSize, "screen size + ");

            SetUserBackSelected(backCallback, null);
        }

        private void backCallback(List<string> Messages, object data)
        {
            Messages.Add("to_menu_reset_save,main");
        }

        public override void Reset()
        {
            SetAsCurrent("smooth_pixels");
        }

        private bool SmoothPixels(Control control, object data)
        {
            bool on = options.Bools["smooth_pixels"];
            control.Text = "smooth pixels: " + (on ? "on" : "off");
            // The message carries the opposite of the current value, so activating the control
            // flips it. For example, on gives bool,smooth_pixels,false.
            control.Message = "bool,smooth_pixels," + (on ? "false" : "true");
            return true;
        }

        private bool Screen(Control control, object data)
        {
            // screen_preset must be a valid index into PresetNames, because it is used as one on
            // the next line.
            int preset = options.Ints["screen_preset"];
            control.Text = "screen: " + Options.PresetNames[preset];
            // Offers the next preset and wraps to 0 after the last. For example, if PresetNames
            // held three names, preset 2 would give stretch_image,0.
            control.Message = "stretch_image," + ((preset + 1) % Options.PresetNames.Length).ToString();
            return true;
        }

        /// <summary>
        /// data is the label; the current tweak is shown after it in brackets.
        /// </summary>
        private bool ScreenSize(Control control, object data)
        {
            int tweak = options.Ints["screen_tweak"];
            // Only a positive tweak gets an added plus; a negative one prints its own minus. For
            // example, size_up with tweak 2 shows "screen size + (+2)", -1 shows "(-1)" and 0
            // shows "(0)".
            control.Text = (string)data + "(" + (tweak > 0 ? "+" : "") + tweak.ToString() + ")";
            return true;
        }
    }
}
