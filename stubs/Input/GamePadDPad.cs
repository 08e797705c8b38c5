// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePadDPad.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The four directions of a game pad's D-pad.
    /// </summary>
    public struct GamePadDPad
    {
        public GamePadDPad(ButtonState up, ButtonState down, ButtonState left, ButtonState right)
        {
            Up = up;
            Down = down;
            Left = left;
            Right = right;
        }

        public ButtonState Up { get; private set; }

        public ButtonState Down { get; private set; }

        public ButtonState Left { get; private set; }

        public ButtonState Right { get; private set; }
    }
}
