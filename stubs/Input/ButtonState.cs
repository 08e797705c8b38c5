// Stands in for XNA 3.1: Microsoft.Xna.Framework.Input.ButtonState.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Whether a button is up or down.
    /// </summary>
    public enum ButtonState
    {
        Released,
        Pressed,
    }
}
