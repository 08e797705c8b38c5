/*
 * Turns one gamepad's state into a fixed set of logical inputs on each update. It keeps this
 * update's pressed flags, the previous update's flags, and a count of how many updates in a row
 * each input has been down. Update must run once per frame before any query. IsPressed and
 * IsReleased compare the two flag arrays to find edges, IsDown reads the current flags, and
 * IsPressedOrRepeated adds a timed auto-repeat drawn from the held counts. The left stick is
 * exposed separately, flipped so that up is negative Y, and it also drives the menu directions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;

namespace RalneDor.Data
{
    public class UserInput
    {
        public Vector2 LeftStick = Vector2.Zero;
        public PlayerIndex Idx;
        private bool[] current = new bool[(int)Inputs.Count];
        private bool[] old = new bool[(int)Inputs.Count];
        /// <summary>
        /// Counts the updates in a row an input has been down, including the current one: it is 1
        /// on the update of the press and goes back to 0 on the first update the input is up.
        /// </summary>
        private int[] heldFor = new int[(int)Inputs.Count];

        public UserInput(PlayerIndex playerIdx)
        {
            this.Idx = playerIdx;
        }

        public bool IsPressed(UserInput.Inputs buttons)
        {
            return this.current[(int)buttons] && !this.old[(int)buttons];
        }

        public bool IsPressedOrRepeated(UserInput.Inputs buttons)
        {
            int held = this.heldFor[(int)buttons];
            int repeatDelay = 40;
            int repeatInterval = 4;
            // Fires on the press update, then again once held reaches 40 and every 4 updates after
            // that: held values of 40, 44 and 48 return true, while 41 to 43 return false. Because
            // the press update counts as 1, the first repeat comes 39 updates after the press.
            return this.IsPressed(buttons) || this.IsDown(buttons) && held >= repeatDelay && (held - repeatDelay) % repeatInterval == 0;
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
            // Copying before the pad is read makes old hold the previous update's flags, which
            // IsPressed and IsReleased compare against.
            for (int index = 0; index < (int)Inputs.Count; ++index)
                this.old[index] = this.current[index];
            GamePadState state = GamePad.GetState(this.Idx);
            this.LeftStick.X = state.ThumbSticks.Left.X;
            // Y is negated so that pushing the stick up gives a negative value, which the MenuUp
            // test below relies on.
            this.LeftStick.Y = -state.ThumbSticks.Left.Y;
            float deadZone = 0.2f;
            // Both axes are cleared only when both are under 0.2. If either axis is outside that
            // range, both keep their raw values, so X 0.1 with Y 0.6 stays (0.1, 0.6).
            if (Math.Abs(this.LeftStick.X) < deadZone && Math.Abs(this.LeftStick.Y) < deadZone)
                this.LeftStick.X = this.LeftStick.Y = 0.0f;
            float menuThreshold = 0.5f;
            this.current[(int)Inputs.Quit] = state.Buttons.Back == ButtonState.Pressed;
            this.current[(int)Inputs.MenuActivate] = state.Buttons.Start == ButtonState.Pressed;
            this.current[(int)Inputs.MenuAccept] = state.Buttons.A == ButtonState.Pressed;
            this.current[(int)Inputs.MenuCancel] = state.Buttons.B == ButtonState.Pressed;
            // The menu directions accept the d-pad or a stick tilt beyond 0.5 after the dead-zone
            // step, while the Raw entries below read the d-pad alone.
            this.current[(int)Inputs.MenuUp] = state.DPad.Up == ButtonState.Pressed || this.LeftStick.Y < -menuThreshold;
            this.current[(int)Inputs.MenuDown] = state.DPad.Down == ButtonState.Pressed || this.LeftStick.Y > menuThreshold;
            this.current[(int)Inputs.MenuLeft] = state.DPad.Left == ButtonState.Pressed || this.LeftStick.X < -menuThreshold;
            this.current[(int)Inputs.MenuRight] = state.DPad.Right == ButtonState.Pressed || this.LeftStick.X > menuThreshold;
            // MenuSkip reads the same A button as MenuAccept, so the two always change together.
            this.current[(int)Inputs.MenuSkip] = state.Buttons.A == ButtonState.Pressed;
            this.current[(int)Inputs.RawUp] = state.DPad.Up == ButtonState.Pressed;
            this.current[(int)Inputs.RawDown] = state.DPad.Down == ButtonState.Pressed;
            this.current[(int)Inputs.RawLeft] = state.DPad.Left == ButtonState.Pressed;
            this.current[(int)Inputs.RawRight] = state.DPad.Right == ButtonState.Pressed;
            // Held counts are updated after all flags are set, so IsPressedOrRepeated sees this
            // update's count.
            for (int index = 0; index < (int)Inputs.Count; ++index)
            {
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
            /// Count sizes the arrays above, so it must stay last.
            /// </summary>
            Count = 13,
        }
    }
}
