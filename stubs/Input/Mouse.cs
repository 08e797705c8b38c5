// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.Mouse.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Reads the mouse: where the last "mouse X Y" line put it, with the buttons the current input
    /// line holds (click, rclick).
    /// </summary>
    public static class Mouse
    {
        public static MouseState GetState()
        {
            return new MouseState(
                Terminal.MouseX,
                Terminal.MouseY,
                Terminal.Held.Contains("click") ? ButtonState.Pressed : ButtonState.Released,
                Terminal.Held.Contains("rclick") ? ButtonState.Pressed : ButtonState.Released);
        }
    }
}
