/*
 * InputMngr updates the pointer once per update, after the pad. The window position is scaled into
 * the scene using the two rectangles given by OnStretchImageChanged. Pad simulation takes over the
 * pointer until the real mouse moves again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RalneDor.Data
{
    /// <summary>
    /// The pointer in scene pixels. Window pixels are mapped into the scene through the rectangle
    /// the scene is stretched onto; with AllowPadSim the pad's stick and D-pad move the pointer and
    /// its A button clicks.
    /// </summary>
    public class UserMouse
    {
        public enum Inputs { MenuActivate, PlayCancel, PlayClick }

        public Point Xy;
        public bool IsValid;
        public bool HasMoved;
        public bool AllowPadSim;

        /// <summary>
        /// Both arrays are indexed by Inputs, and old holds the previous update's values.
        /// </summary>
        private bool[] current = new bool[3];
        private bool[] old = new bool[3];
        /// <summary>
        /// The 1x1 start values keep the scaling from dividing by zero before the first
        /// OnStretchImageChanged.
        /// </summary>
        private Rectangle stretchTo = new Rectangle(0, 0, 1, 1);
        private Rectangle original = new Rectangle(0, 0, 1, 1);
        /// <summary>
        /// Starting at (-1,-1) makes the first update count as a mouse move, so the pad does not
        /// start in control.
        /// </summary>
        private Point lastWindowXy = new Point(-1, -1);
        private Point padXy = new Point(128, 128);
        private bool usingPad;

        /// <summary>
        /// Listens to BaseApp.StretchImageChanged.
        /// </summary>
        public void OnStretchImageChanged(Rectangle fullScreen, Rectangle stretchTo, Rectangle original)
        {
            this.stretchTo = stretchTo;
            this.original = original;
        }

        public bool IsPressed(Inputs input)
        {
            return current[(int)input] && !old[(int)input];
        }

        public bool IsDown(Inputs input)
        {
            return current[(int)input];
        }

        public void Update(UserInput pad)
        {
            for (int i = 0; i < current.Length; i++)
                old[i] = current[i];

            MouseState state = Mouse.GetState();
            Point oldXy = Xy;
            Point windowXy = new Point(state.X, state.Y);
            // A still mouse leaves the pad in control.
            if (windowXy != lastWindowXy)
            {
                lastWindowXy = windowXy;
                usingPad = false;
            }

            if (AllowPadSim)
                UpdatePadSim(pad);

            if (usingPad)
            {
                Xy = padXy;
                IsValid = true;
            }
            else
            {
                // With the "fit" rectangle (80,0,480,480) and a 256x256 scene, window x 320 maps
                // to (320-80)*256/480 = 128.
                Xy = new Point(
                    (windowXy.X - stretchTo.X) * original.Width / stretchTo.Width,
                    (windowXy.Y - stretchTo.Y) * original.Height / stretchTo.Height);
                IsValid = stretchTo.Contains(windowXy.X, windowXy.Y);
            }
            HasMoved = Xy != oldXy;

            // PlayClick also takes the pad's accept button, while MenuActivate takes only the left
            // mouse button.
            bool padClick = AllowPadSim && pad.IsDown(UserInput.Inputs.MenuAccept);
            current[(int)Inputs.MenuActivate] = state.LeftButton == ButtonState.Pressed;
            current[(int)Inputs.PlayClick] = state.LeftButton == ButtonState.Pressed || padClick;
            current[(int)Inputs.PlayCancel] = state.RightButton == ButtonState.Pressed;
        }

        /// <summary>
        /// The D-pad steps the pointer a whole tile; the stick slides it.
        /// </summary>
        private void UpdatePadSim(UserInput pad)
        {
            Point step = Point.Zero;
            if (pad.IsPressedOrRepeated(UserInput.Inputs.RawUp)) step.Y -= 16;
            if (pad.IsPressedOrRepeated(UserInput.Inputs.RawDown)) step.Y += 16;
            if (pad.IsPressedOrRepeated(UserInput.Inputs.RawLeft)) step.X -= 16;
            if (pad.IsPressedOrRepeated(UserInput.Inputs.RawRight)) step.X += 16;
            // A stick push below a quarter adds nothing, because the value is truncated.
            step.X += (int)(pad.LeftStick.X * 4);
            step.Y += (int)(pad.LeftStick.Y * 4);

            if (step != Point.Zero)
            {
                // The first pad move starts from the mouse's scene position if it was inside,
                // otherwise from the last pad position.
                if (!usingPad)
                    padXy = IsValid ? Xy : padXy;
                padXy.X = (int)MathHelper.Clamp(padXy.X + step.X, 0, original.Width - 1);
                padXy.Y = (int)MathHelper.Clamp(padXy.Y + step.Y, 0, original.Height - 1);
                usingPad = true;
            }
        }
    }
}
