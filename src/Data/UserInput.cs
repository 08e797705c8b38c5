using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;

namespace RalneDor.Data
{
    /// <summary>
    /// Reads one gamepad each update into 13 logical inputs. It keeps this update's and the
    /// previous update's state, plus how many consecutive updates each input has been down.
    /// </summary>
    public class UserInput
    {
        public Vector2 LeftStick = Vector2.Zero;
        public PlayerIndex Idx;
        private bool[] current = new bool[13];
        private bool[] old = new bool[13];
        private int[] heldFor = new int[13];

        public UserInput(PlayerIndex playerIdx)
        {
            this.Idx = playerIdx;
        }

        /// <summary>
        /// A press is true only on the update where the input goes from up to down.
        /// </summary>
        public bool IsPressed(UserInput.Inputs buttons)
        {
            return this.current[(int)buttons] && !this.old[(int)buttons];
        }

        /// <summary>
        /// Held-button repeat: a first press, then after 40 held updates, one repeat every 4
        /// updates. For example, the repeats fire at heldFor 40, 44, 48 and so on.
        /// </summary>
        public bool IsPressedOrRepeated(UserInput.Inputs buttons)
        {
            int num1 = this.heldFor[(int)buttons];
            int num2 = 40;
            int num3 = 4;
            return this.IsPressed(buttons) || this.IsDown(buttons) && num1 >= num2 && (num1 - num2) % num3 == 0;
        }

        public bool IsReleased(UserInput.Inputs buttons)
        {
            return !this.current[(int)buttons] && this.old[(int)buttons];
        }

        public bool IsDown(UserInput.Inputs buttons)
        {
            return this.current[(int)buttons];
        }

        public void Update()
        {
            // Copy into old first, so IsPressed and IsReleased compare against the previous
            // update.
            for (int index = 0; index < 13; ++index)
                this.old[index] = this.current[index];
            GamePadState state = GamePad.GetState(this.Idx);
            this.LeftStick.X = state.ThumbSticks.Left.X;
            // The Y axis is flipped so that pushing the stick down gives a positive value.
            this.LeftStick.Y = -state.ThumbSticks.Left.Y;
            float num1 = 0.2f;
            // Dead zone: the stick reads zero only when both axes are under 0.2. A push on one
            // axis keeps both values.
            if ((double)Math.Abs(this.LeftStick.X) < (double)num1 && (double)Math.Abs(this.LeftStick.Y) < (double)num1)
                this.LeftStick.X = this.LeftStick.Y = 0.0f;
            float num2 = 0.5f;
            this.current[0] = state.Buttons.Back == ButtonState.Pressed;
            this.current[2] = state.Buttons.Start == ButtonState.Pressed;
            this.current[3] = state.Buttons.A == ButtonState.Pressed;
            this.current[1] = state.Buttons.B == ButtonState.Pressed;
            // Menu directions accept either the D-pad or the stick beyond 0.5. The Raw inputs use
            // the D-pad only.
            this.current[4] = state.DPad.Up == ButtonState.Pressed || (double)this.LeftStick.Y < -(double)num2;
            this.current[5] = state.DPad.Down == ButtonState.Pressed || (double)this.LeftStick.Y > (double)num2;
            this.current[6] = state.DPad.Left == ButtonState.Pressed || (double)this.LeftStick.X < -(double)num2;
            this.current[7] = state.DPad.Right == ButtonState.Pressed || (double)this.LeftStick.X > (double)num2;
            // MenuSkip and MenuAccept both read the A button.
            this.current[8] = state.Buttons.A == ButtonState.Pressed;
            this.current[9] = state.DPad.Up == ButtonState.Pressed;
            this.current[10] = state.DPad.Down == ButtonState.Pressed;
            this.current[11] = state.DPad.Left == ButtonState.Pressed;
            this.current[12] = state.DPad.Right == ButtonState.Pressed;
            for (int index = 0; index < 13; ++index)
            {
                // An input pressed on this update has heldFor of 1. Release resets it to 0.
                if (this.current[index])
                    ++this.heldFor[index];
                else
                    this.heldFor[index] = 0;
            }
        }

        public enum Inputs
        {
            Quit = 0,
            MenuCancel = 1,
            MenuActivate = 2,
            MenuAccept = 3,
            MenuUp = 4,
            MenuDown = 5,
            MenuLeft = 6,
            MenuRight = 7,
            MenuSkip = 8,
            RawUp = 9,
            RawDown = 10,
            RawLeft = 11,
            RawRight = 12,
            /// <summary>
            /// Count must equal the 13-element array size used above.
            /// </summary>
            Count = 13,
        }
    }
}
