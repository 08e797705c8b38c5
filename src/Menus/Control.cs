using Microsoft.Xna.Framework;
using RalneDor.Gfx;

namespace RalneDor.Menus
{
    /// <summary>
    /// One selectable line of text on a Page. Message is posted when it is activated,
    /// MessageOnSelect (may be null) when it becomes selected. Xy is the top of the line and the
    /// left end (Left alignment) or right end (Right alignment) of its selected "=[ text ]=" form.
    /// Up, Down, Left and Right are the controls that navigation moves to, or null.
    /// </summary>
    public class Control
    {
        public enum Alignments
        {
            Left,
            Right,
        }

        public string Name;
        public string Message;
        public string MessageOnSelect;
        public string Text;
        public Vector2 Xy;
        public Alignments Alignment;
        public Control Up;
        public Control Down;
        public Control Left;
        public Control Right;

        public Control(Assets assets, Page page, string name, string message, string text)
            : this(assets, page, name, message, text, null)
        {
        }

        public Control(Assets assets, Page page, string name, string message, string text, string messageOnSelect)
        {
            Name = name;
            Message = message;
            Text = text;
            MessageOnSelect = messageOnSelect;
        }
    }
}
