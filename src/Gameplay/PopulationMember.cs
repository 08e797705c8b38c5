/*
 * A person on the map, holding a pixel position, a sprite row, a state and a frame-driven
 * animation. UpdateAnims advances the animation once per call, and every assignment to AnimFrame
 * restarts the timer. Render picks the sprite cell from the current frame and the type.
 */
using RalneDor.Gfx;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gameplay
{
    public class PopulationMember
    {
        public int X;
        public int Y;
        public int Type;
        public int AnimTimer;
        public bool IsHighlighted;
        public enum States { Alive, Rescued, Drowned, Crushed, Removed };
        public States State;

        /// <summary>
        /// Frame 0 never changes by itself, and frame 1 moves to 2 after 50 ticks. Frames 2 and 3
        /// swap every 21 ticks (5 - 2 = 3, 5 - 3 = 2). Frames 4 to 7 loop every 7 ticks, with 7
        /// wrapping to 4 because ((7 + 1 - 4) % 4) + 4 = 4.
        /// </summary>
        private int animFrame;
        public int AnimFrame
        {
            set
            {
                this.animFrame = value;
                this.AnimTimer = 0;
            }
        }

        public PopulationMember(int x, int y, int type)
        {
            // The constructor takes tile coordinates and stores pixels, 16 per tile.
            this.X = x * 16;
            this.Y = y * 16;
            this.Type = type;
            this.State = States.Alive;
            this.IsHighlighted = false;
            this.animFrame = 0;
            this.AnimTimer = 0;
        }

        public void UpdateAnims()
        {
            this.AnimTimer++;

            switch (animFrame)
            {
                case 2:
                case 3:
                    if (this.AnimTimer >= 21)
                        AnimFrame = 5 - animFrame;
                    break;

                case 4:
                case 5:
                case 6:
                case 7:
                    if (this.AnimTimer >= 7)
                    {
                        AnimFrame = ((animFrame + 1 - 4) % 4) + 4;
                    }
                    break;

                case 1:
                    if (this.AnimTimer >= 50)
                        AnimFrame = 2;
                    break;
            }
        }

        public void Render(Gfx.Data gfx, Texture2D tex)
        {
            if (this.State == States.Removed)
                return;

            Vector2 xy = new Vector2(X, Y);

            // Columns are frames and rows are types, offset by one 16-pixel row, so type 0 reads
            // from y = 16.
            Rectangle source = new Rectangle(this.animFrame * 16, this.Type * 16 + 16, 16, 16);

            gfx.CurrentSprites.Batch.Draw(tex, xy, source, Color.White);
        }
    }
}
