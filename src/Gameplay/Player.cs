/*
 * Turns mouse input into the player's actions on the map each frame: Update maps the mouse to a
 * 16-pixel cell, places the OSD by cursor row, steps the cursor animation and, when selection is
 * allowed and the click is pressed, either floods land or targets a volcano depending on
 * isFlooding. The two Attempt methods check bounds, scenery height and any cell forced by the
 * tutorial before calling LandDestruction or Volcano. Init must run with a level before a click is
 * handled, since both Attempt methods read the level's size and heights; Render draws the cursor
 * from the state Update left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gameplay
{
    public class Player
    {
        public Player(Gfx.Assets assets, Osd osd, LandDestruction landDestruction, Volcano volcano, Population population)
        {
            this.osd = osd;
            this.landDestruction = landDestruction;
            this.volcano = volcano;
            this.population = population;

            texCursor = assets.Tex("cursor_outline_00");
            // The cursor sheet is read as ten 16-pixel frames, each held for cursorSpeed (4)
            // updates, so cursorAnim cycles 0 to 39; in Render, cursorAnim 23 gives 23 / 4 = 5, so
            // the source x is 80.
            cursorSpeed = 4;

            // A single-element array reused for every successful flood, so recording a cell
            // creates no new array.
            toAvoid = new Point[1];
        }

        public void Init(Level level)
        {
            this.level = level;
            // Cleared on each Init so Render draws no cursor until an Update has read the mouse
            // again.
            isMouseValid = false;
        }

        /// <returns>Whether a land was destroyed/a volcano placed.</returns>
        public bool Update(Data.Update update, Gamestates.StateMngr stateMngr, bool canSelect, bool isFlooding, bool preventOsd, Tutorial tutorial)
        {
            // While the tutorial skips the current step, Update reports an action at once and
            // reads no input, so cursor position, colour and animation stay as they were.
            if (isFlooding && tutorial.ShouldSkip(Tutorial.Skips.DoFlood))
            {
                return true;
            }
            else if (!isFlooding && tutorial.ShouldSkip(Tutorial.Skips.DoVolcano))
            {
                return true;
            }

            var input = update.Input.Main;
            var mouse = update.Input.Mouse;

            this.canSelect = canSelect;
            isMouseValid = mouse.IsValid;

            // cursor position = mouse position, 16x16 cells
            cursorXy.X = mouse.Xy.X / 16;
            // Integer division by 16: a mouse at (37, 130) pixels gives cell (2, 8); the OSD call
            // below then passes true once the row is 8 or more, i.e. pixel y of 128 or more.
            cursorXy.Y = mouse.Xy.Y / 16;

            // OSD position
            osd.SetOsdPosition(cursorXy.Y >= 8);

            // animation
            cursorAnim++;
            if (cursorAnim >= 10 * cursorSpeed)
            {
                cursorAnim = 0;
            }

            bool tookAction = false;

            if (canSelect)
            {
                if (isFlooding)
                {
                    cursorColor = Color.Cyan;
                }
                else
                {
                    cursorColor = Color.Orange;
                }

                // check for mouse inputs
                if (isMouseValid && mouse.IsPressed(Data.UserMouse.Inputs.PlayClick))
                {
                    if (isFlooding)
                    {
                        tookAction = AttemptDestroyLand(tutorial);
                    }
                    else
                    {
                        tookAction = AttemptTargetVolcano(tutorial);
                    }
                }
            }

            // The cancel check runs even when selection is not allowed, and only opens the OSD
            // when it is not already visible and the caller has not blocked it.
            if (preventOsd == false && osd.IsVisible == false
                && input.IsPressed(Data.UserInput.Inputs.MenuCancel))
            {
                osd.Show();
            }

            return tookAction;
        }

        public void Render(Gfx.Data gfx)
        {
            if (canSelect && isMouseValid)
            {
                var src = new Rectangle(cursorAnim / cursorSpeed * 16, 0, 16, 16);
                gfx.CurrentSprites.Batch.Draw(texCursor, new Vector2(cursorXy.X * 16, cursorXy.Y * 16), src, cursorColor);
            }
        }

        public bool AttemptDestroyLand(Tutorial tutorial)
        {
            if (cursorXy.X < 0 || cursorXy.X >= level.W 
                || cursorXy.Y < 0 || cursorXy.Y >= level.H)
            {
                // off-map
                return false;
            }

            if (level.GetSceneryHeight(cursorXy.X, cursorXy.Y) > 0)
            {
                // have to actually select a piece of land

                if (tutorial.ForceFlood.X != -1)
                {
                    // A forced X of -1 means the tutorial forces no cell; otherwise only that
                    // exact cell may be flooded.
                    if (tutorial.ForceFlood.X != cursorXy.X || tutorial.ForceFlood.Y != cursorXy.Y)
                    {
                        return false;
                    }
                }

                landDestruction.DestroyLand(cursorXy, false);

                toAvoid[0] = cursorXy;
                // Clearing the forced cell after a successful flood lets later clicks choose
                // freely.
                tutorial.ForceFlood = new Point(-1, -1);
                population.RecordToAvoid(toAvoid);

                return true;
            }

            return false;
        }

        public bool AttemptTargetVolcano(Tutorial tutorial)
        {
            if (cursorXy.X < 0 || cursorXy.X >= level.W
                || cursorXy.Y < 0 || cursorXy.Y >= level.H)
            {
                // off-map
                return false;
            }

            // Accepts any cell whose scenery height is below 6, so heights 0 to 5 pass; unlike
            // flooding, nothing is recorded with the population here.
            if (level.GetSceneryHeight(cursorXy.X, cursorXy.Y) < 6)
            {
                // have to actually select sea

                if (tutorial.ForceVolcano.X != -1)
                {
                    if (tutorial.ForceVolcano.X != cursorXy.X || tutorial.ForceVolcano.Y != cursorXy.Y)
                    {
                        return false;
                    }
                }

                volcano.DropRock(cursorXy);

                tutorial.ForceVolcano = new Point(-1, -1);

                return true;
            }

            return false;
        }

        private Texture2D texCursor;
        private int cursorAnim, cursorSpeed;
        private Color cursorColor;

        private Level level;
        private Point cursorXy = new Point();
        private bool canSelect, isMouseValid;

        private Osd osd;
        private LandDestruction landDestruction;
        private Volcano volcano;
        private Population population;

        private Point[] toAvoid;
    }
}
