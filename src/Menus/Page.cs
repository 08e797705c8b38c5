/*
 * Lays out controls as they are added and keeps one current control. Each Update turns pad and
 * mouse input into string messages appended to the caller's list; beyond that it only changes the
 * current control and plays the select sound. Pad moves follow the links set by ConnectV and
 * ConnectH and pass over controls that cannot be selected. Optional CanBeSelected callbacks run on
 * every Update and Render; they decide selectability and may rewrite a control's text and message
 * as they go. A control with a negative Y is parked: it is not drawn, not hit by the mouse and not
 * reached by moves.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Data;
using RalneDor.Gfx;
using RalneDor.Utils;

namespace RalneDor.Menus
{
    /// <summary>
    /// A menu page: a title and a set of controls laid out in a left column, a right column and a
    /// bottom-right slot. The pad moves the selection along the controls' links, the mouse selects
    /// the control under the pointer, and activating a control posts its message for FrontEnd.
    /// </summary>
    public class Page
    {
        public enum Tags
        {
            Left,
            Right,
            BottomRight,
        }

        public delegate void UserBackSelected(List<string> Messages, object data);
        public delegate bool CanBeSelected(Control control, object data);

        /// <summary>
        /// Vertical spacing of rows; also the height of a control's mouse hit box in ControlAt.
        /// </summary>
        private const int RowHeight = 12;
        private const int TopY = 96;
        private const int LeftX = 24;
        private const int RightX = 232;
        private const int BottomY = 232;
        private const string OpenMark = "=[ ";
        private const string CloseMark = " ]=";

        public string Name;
        public Dictionary<string, Control> Controls = new Dictionary<string, Control>();
        protected Assets assets;
        protected AudioMngr audio;
        protected SpriteFont font;
        protected Control current;
        private string title;
        /// <summary>
        /// The next free y in each column. AddControl advances these, so controls appear in the
        /// order they are added.
        /// </summary>
        private int leftY = TopY;
        private int rightY = TopY;
        /// <summary>
        /// Set by SetAsCurrent, then posted and cleared at the start of the next Update.
        /// </summary>
        private string pendingSelectMessage;
        private UserBackSelected userBackSelected;
        private object userBackData;
        private Dictionary<string, CanBeSelected> canBeSelected = new Dictionary<string, CanBeSelected>();
        private Dictionary<string, object> canBeSelectedData = new Dictionary<string, object>();

        public Page(Assets assets, AudioMngr audio, string name, string title)
        {
            this.assets = assets;
            this.audio = audio;
            this.Name = name;
            this.title = title;
            this.font = assets.Font("debug");
        }

        public void AddControl(Control control, Tags tag)
        {
            AddControl(control, tag, 0);
        }

        /// <summary>
        /// gap is the number of blank rows left above the control in its column. BottomRight
        /// ignores it. The first control added is selected until something else is.
        /// </summary>
        public void AddControl(Control control, Tags tag, int gap)
        {
            if (tag == Tags.Left)
            {
                // Example: two Left controls with gap 0 sit at y 96 and 108; a third with gap 1
                // skips a row and lands at 132.
                leftY += gap * RowHeight;
                control.Xy = new Vector2(LeftX, leftY);
                control.Alignment = Control.Alignments.Left;
                leftY += RowHeight;
            }
            else if (tag == Tags.Right)
            {
                rightY += gap * RowHeight;
                control.Xy = new Vector2(RightX, rightY);
                control.Alignment = Control.Alignments.Right;
                rightY += RowHeight;
            }
            else
            {
                // The bottom-right slot advances neither column, so a second BottomRight control
                // would be drawn over the first.
                control.Xy = new Vector2(RightX, BottomY);
                control.Alignment = Control.Alignments.Right;
            }
            // Dictionary.Add throws on a duplicate name, so control names must be unique within a
            // page.
            Controls.Add(control.Name, control);
            if (current == null)
                current = control;
        }

        public void SetUserBackSelected(UserBackSelected callback, object data)
        {
            userBackSelected = callback;
            userBackData = data;
        }

        public void AddCanBeSelected(string controlName, CanBeSelected callback, object data)
        {
            // A later call for the same name replaces the earlier callback and data.
            canBeSelected[controlName] = callback;
            canBeSelectedData[controlName] = data;
        }

        public void SetAsCurrent(string name)
        {
            SetAsCurrent(name, false);
        }

        /// <summary>
        /// With postSelectMessage, the control's message-on-select is posted on the next Update.
        /// </summary>
        public void SetAsCurrent(string name, bool postSelectMessage)
        {
            // Throws KeyNotFoundException for an unknown name. No sound is played, and without
            // postSelectMessage any pending select message is dropped.
            current = Controls[name];
            pendingSelectMessage = postSelectMessage ? current.MessageOnSelect : null;
        }

        public void ConnectV(params string[] names)
        {
            // Links each neighbouring pair both ways and overwrites any earlier links; fewer than
            // two names links nothing. Every name must already be a control.
            for (int i = 0; i + 1 < names.Length; i++)
            {
                Controls[names[i]].Down = Controls[names[i + 1]];
                Controls[names[i + 1]].Up = Controls[names[i]];
            }
        }

        public void ConnectH(params string[] names)
        {
            for (int i = 0; i + 1 < names.Length; i++)
            {
                Controls[names[i]].Right = Controls[names[i + 1]];
                Controls[names[i + 1]].Left = Controls[names[i]];
            }
        }

        public virtual void Reset()
        {
        }

        public virtual void Open()
        {
        }

        public virtual void Close()
        {
        }

        public virtual void Update(Data.Update update, List<string> messages)
        {
            // Posted before input is read, so it comes ahead of any message from this update's
            // input.
            if (pendingSelectMessage != null)
            {
                messages.Add(pendingSelectMessage);
                pendingSelectMessage = null;
            }
            // The result is discarded. This runs every CanBeSelected callback so that callbacks
            // which rewrite a control's text or message do so before input is handled.
            foreach (Control control in Controls.Values)
                IsSelectable(control);

            UserInput input = update.Input.Main;
            UserMouse mouse = update.Input.Mouse;

            // Only one direction moves per update, tested in the order up, down, left, right.
            if (input.IsPressedOrRepeated(UserInput.Inputs.MenuUp))
                Move(UserInput.Inputs.MenuUp, messages);
            else if (input.IsPressedOrRepeated(UserInput.Inputs.MenuDown))
                Move(UserInput.Inputs.MenuDown, messages);
            else if (input.IsPressedOrRepeated(UserInput.Inputs.MenuLeft))
                Move(UserInput.Inputs.MenuLeft, messages);
            else if (input.IsPressedOrRepeated(UserInput.Inputs.MenuRight))
                Move(UserInput.Inputs.MenuRight, messages);

            // Hovering selects only when the pointer has moved, so a still pointer resting on
            // another control does not undo a pad selection.
            if (mouse.HasMoved && mouse.IsValid)
            {
                Control over = ControlAt(mouse.Xy);
                if (over != null && over != current && CanSelect(over))
                    Select(over, messages);
            }

            // A click activates only the control that is already current; if this update's hover
            // has just selected it, the click activates it too.
            bool clicked = mouse.IsValid && mouse.IsPressed(UserMouse.Inputs.MenuActivate) && current != null && ControlAt(mouse.Xy) == current;
            // Accept or click wins over cancel. A current control whose Message is null posts
            // nothing.
            if ((input.IsPressed(UserInput.Inputs.MenuAccept) || clicked) && current != null && CanSelect(current))
            {
                if (current.Message != null)
                    messages.Add(current.Message);
            }
            else if (input.IsPressed(UserInput.Inputs.MenuCancel) && userBackSelected != null)
                userBackSelected(messages, userBackData);
        }

        /// <summary>
        /// Lines of text centred on x 128, from y down, 12 pixels apart.
        /// </summary>
        protected void RenderLines(Gfx.Data gfx, string[] lines, int y)
        {
            Vector2 xy = new Vector2(128, y);
            foreach (string line in lines)
            {
                Txt.DrawOutlinedStringC(gfx, font, line, xy, Color.LightGreen);
                xy.Y += 12;
            }
        }

        public virtual void Render(Gfx.Data gfx)
        {
            if (!string.IsNullOrEmpty(title))
                Txt.DrawOutlinedStringC(gfx, font, title, new Vector2(128, 72), Color.Yellow);

            foreach (Control control in Controls.Values)
            {
                // This runs before the parked check, so callbacks run for parked controls too.
                bool selectable = IsSelectable(control);
                if (control.Xy.Y < 0)
                    continue;

                bool selected = control == current;
                string s = selected ? OpenMark + control.Text + CloseMark : control.Text;
                int x;
                // Unselected text is offset by a bracket's width so the words stay where they sit
                // inside the brackets when selected: a Left control moves right by the open mark's
                // width, and a Right control ends one close mark short of Xy.X.
                if (control.Alignment == Control.Alignments.Left)
                    x = (int)control.Xy.X + (selected ? 0 : Width(OpenMark));
                else
                    x = (int)control.Xy.X - Width(s) - (selected ? 0 : Width(CloseMark));

                // Unselectable controls are grey whether or not they are current.
                Color color = !selectable ? new Color(128, 128, 128) : (selected ? Color.Yellow : Color.White);
                Txt.DrawOutlinedString(gfx, font, s, new Vector2(x, control.Xy.Y), color);
            }
        }

        private bool IsSelectable(Control control)
        {
            CanBeSelected callback;
            if (canBeSelected.TryGetValue(control.Name, out callback))
                return callback(control, canBeSelectedData[control.Name]);
            return true;
        }

        private bool CanSelect(Control control)
        {
            return control.Xy.Y >= 0 && IsSelectable(control);
        }

        private void Select(Control control, List<string> messages)
        {
            current = control;
            audio.PlaySfx("menu_select_pos");
            if (control.MessageOnSelect != null)
                messages.Add(control.MessageOnSelect);
        }

        /// <summary>
        /// Follows the links in one direction, passing over controls that cannot be selected. It
        /// stops at a missing link or when the chain comes back to a control already visited.
        /// A left or right move that finds nothing goes on to the nearest selectable control in
        /// the column of the first control it met, by that control's up and down links, up first.
        /// </summary>
        private void Move(UserInput.Inputs direction, List<string> messages)
        {
            if (current == null)
                return;
            // Visited starts with current, so a chain that loops back to it ends instead of
            // cycling forever.
            List<Control> visited = new List<Control>();
            visited.Add(current);
            Control first = Link(current, direction);
            Control next = first;
            while (next != null && !visited.Contains(next))
            {
                if (CanSelect(next))
                {
                    Select(next, messages);
                    return;
                }
                visited.Add(next);
                next = Link(next, direction);
            }
            // Up and down moves have no fallback; left and right fall back only if there was a
            // first neighbour.
            if (first == null || direction == UserInput.Inputs.MenuUp || direction == UserInput.Inputs.MenuDown)
                return;
            Control up = first.Up;
            Control down = first.Down;
            // Walks up from first and down from first in step, so at equal distance the upper
            // control wins; first itself is not tried again. The step limit bounds the walk if the
            // links form a cycle. Example: if first's Up cannot be selected but its Down can, step
            // 0 selects the Down control.
            for (int step = 0; step < Controls.Count && (up != null || down != null); step++)
            {
                if (up != null && CanSelect(up))
                {
                    Select(up, messages);
                    return;
                }
                if (down != null && CanSelect(down))
                {
                    Select(down, messages);
                    return;
                }
                up = up != null ? up.Up : null;
                down = down != null ? down.Down : null;
            }
        }

        private static Control Link(Control control, UserInput.Inputs direction)
        {
            switch (direction)
            {
                case UserInput.Inputs.MenuUp:
                    return control.Up;
                case UserInput.Inputs.MenuDown:
                    return control.Down;
                case UserInput.Inputs.MenuLeft:
                    return control.Left;
                // Any input other than the three above, MenuRight included, reads the right link.
                default:
                    return control.Right;
            }
        }

        /// <summary>
        /// The control whose row box (the width of its selected form, one row high) holds the
        /// point, or null. Parked controls are never hit.
        /// </summary>
        private Control ControlAt(Point p)
        {
            foreach (Control control in Controls.Values)
            {
                if (control.Xy.Y < 0)
                    continue;
                // The box is as wide as the selected form even when the control is not selected,
                // so the pointer can hit the space kept for the brackets.
                int w = Width(OpenMark + control.Text + CloseMark);
                int left = control.Alignment == Control.Alignments.Left ? (int)control.Xy.X : (int)control.Xy.X - w;
                int top = (int)control.Xy.Y;
                // Where boxes overlap, the first control in the dictionary's enumeration wins.
                if (p.X >= left && p.X < left + w && p.Y >= top && p.Y < top + RowHeight)
                    return control;
            }
            return null;
        }

        private int Width(string s)
        {
            // MeasureString's width is truncated to whole pixels.
            return (int)font.MeasureString(s).X;
        }
    }
}
