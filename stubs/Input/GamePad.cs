// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.GamePad.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Reads the game pads. Pad One holds what the current input line holds (words a, b, start,
    /// back, up, down, left, right); the other pads are always released.
    /// </summary>
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            bool one = playerIndex == PlayerIndex.One;
            return new GamePadState(
                new GamePadButtons(Held(one, "a"), Held(one, "b"), Held(one, "back"), Held(one, "start")),
                new GamePadDPad(Held(one, "up"), Held(one, "down"), Held(one, "left"), Held(one, "right")));
        }

        private static ButtonState Held(bool one, string word)
        {
            return one && Terminal.Held.Contains(word) ? ButtonState.Pressed : ButtonState.Released;
        }
    }
}
