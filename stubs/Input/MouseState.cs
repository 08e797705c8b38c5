// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.MouseState.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The mouse as read at one moment, in window pixels.
    /// </summary>
    public struct MouseState
    {
        public MouseState(int x, int y, ButtonState leftButton, ButtonState rightButton)
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
            RightButton = rightButton;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public ButtonState LeftButton { get; private set; }

        public ButtonState RightButton { get; private set; }
    }
}
