// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePadButtons.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The face and menu buttons of a game pad.
    /// </summary>
    public struct GamePadButtons
    {
        public GamePadButtons(ButtonState a, ButtonState b, ButtonState back, ButtonState start)
        {
            A = a;
            B = b;
            Back = back;
            Start = start;
        }

        public ButtonState A { get; private set; }

        public ButtonState B { get; private set; }

        public ButtonState Back { get; private set; }

        public ButtonState Start { get; private set; }
    }
}
