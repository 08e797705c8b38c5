// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePadState.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// One game pad as read at one moment.
    /// </summary>
    public struct GamePadState
    {
        public GamePadState(GamePadButtons buttons, GamePadDPad dPad)
        {
            Buttons = buttons;
            DPad = dPad;
        }

        public GamePadButtons Buttons { get; private set; }

        public GamePadDPad DPad { get; private set; }

        public GamePadThumbSticks ThumbSticks
        {
            get { return new GamePadThumbSticks(); }
        }
    }
}
