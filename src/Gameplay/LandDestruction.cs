/*
 * Animates the loss of one land tile and resolves what stood on it. DestroyLand punches the hole
 * into layer 0 at once and remembers the old tile's image. Update is called every frame: it fades
 * that image out, then moves through a small state machine that either destroys an item, drowns a
 * living member over about sixty more frames, or finishes straight away. Update returns true on
 * the frame the destruction finishes, or whenever the tutorial skips it, and false while it is
 * still running or idle. Render draws the fading tile over the hole, and Init must run with a
 * level before DestroyLand.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RalneDor.Gfx;
using RalneDor.Gamestates;
using RalneDor.Data;

namespace RalneDor.Gameplay
{
    public class LandDestruction
    {
        Population population;
        Osd osd;
        Items items;
        Data.AudioMngr audio;

        Point xy;
        Rectangle texSource;
        Level level;

        /// <summary>
        /// Inactive means idle; a destruction runs DestroyingLand, then either ProcessItems or
        /// KillMember, then returns to Inactive.
        /// </summary>
        enum States { Inactive, DestroyingLand, ProcessItems, KillMember }
        States state;
        /// <summary>
        /// Frames spent in the current state. It is reset to 0 on each transition and incremented
        /// before the switch, so a state's first Update sees 1.
        /// </summary>
        int stateTimer;

        /// <summary>
        /// Alpha of the old tile drawn over the hole, counting down from 255 to 0 or below.
        /// </summary>
        int alphaFade;
        bool isFast;      

        public LandDestruction(Assets assets, Population population, Osd osd, Items items, AudioMngr audio)
        {
            this.population = population;
            this.osd = osd;
            this.items = items;
            this.audio = audio;
        }

        public void Init(Level level)
        {
            this.level = level;

            state = States.Inactive;
            alphaFade = 0;
            isFast = false;
        }

        public bool Update(Data.Update update, StateMngr stateMngr, bool isActive, bool isBigFlood, Tutorial tutorial)
        {
            // When the tutorial skips the matching flood kind, the call reports completion
            // immediately, even in the Inactive state and without advancing the timer.
            if(!isBigFlood)
                if (tutorial.ShouldSkip(Tutorial.Skips.DoFlood))
                    return true;

            if (isBigFlood)
                if (tutorial.ShouldSkip(Tutorial.Skips.BigFlood))
                    return true;

            stateTimer++;

            switch (state)
            {
                case States.Inactive:
                    return false;

                case States.DestroyingLand:
                    if (stateTimer == 1)
                        audio.PlaySfx("game_flood_one");

                    // Slow mode takes 64 frames to fade from 255 (255 - 4 * 64 = -1); fast mode
                    // takes 4 (255, 191, 127, 63, -1).
                    alphaFade -= isFast ? 64 : 4;

                    if (alphaFade <= 0)
                    {
                        // xy is in tiles, while items and members are looked up by pixel position,
                        // 16 pixels per tile.
                        int x = xy.X * 16;
                        int y = xy.Y * 16;

                        // is there an item on this landslide tile?
                        // if so, process the items next
                        if (items.GetItemAt(xy.X * 16, xy.Y * 16) != Item.ItemTypes.None)
                        {
                            // Items are checked before people, so a tile holding an item goes to
                            // ProcessItems on the next frame.
                            stateTimer = 0;
                            state = States.ProcessItems;
                        }
                        // is there a person on this landslide tile?
                        else if (population.IsMemberAt(x, y, PopulationMember.States.Alive))
                        {
                            // Clears every dead member off the tile before the living one drowns
                            // there.
                            while (population.IsDeadMemberAt(x, y))
                                population.HideDeadMember(x, y);

                            // setup for the next process
                            stateTimer = 0;
                            population.SetAnimForMember(x, y, 1);
                            state = States.KillMember;
                        }
                        else
                        {
                            while (population.IsDeadMemberAt(x, y))
                                population.HideDeadMember(x, y);

                            // otherwise, just finish the process up immediately
                            state = States.Inactive;
                            population.RecordDestroyedLand(xy);
                            LevelTweaker.SmoothLevel(level.Layers[0], 16, 16);
                            return true;
                        }
                    }
                    return false;

                // ProcessItems completes within a single frame, the one after the fade ended.
                case States.ProcessItems:
                    // destroy item on tile
                    items.RecordDestroyedLand(xy.X * 16, xy.Y * 16);

                    // destroy trees, houses, statues, etc
                    population.RecordDestroyedLand(xy);

                    // update the land graphics for the tile
                    LevelTweaker.SmoothLevel(level.Layers[0], 16, 16);

                    state = States.Inactive;
                    return true;

                case States.KillMember:
                    return UpdateKillMember(update, stateMngr);
            }

            return false;
        }

        /// <summary>
        /// Runs the drown sequence against the freshly reset timer. Frame 1 plays the drowning
        /// sound and frame 45 the splash. Frame 61 drowns the member, records the lost land and
        /// returns true.
        /// </summary>
        private bool UpdateKillMember(Data.Update update, StateMngr stateMngr)
        {
            if (stateTimer == 1)
            {
                audio.PlaySfx("game_char_drown");
            }
            else if (stateTimer == 45)
            {
                audio.PlaySfx("game_char_splash");
            }
            else if (stateTimer > 60)
            {
                stateTimer = 0;
                state = States.Inactive;
                population.DrownMember(xy.X * 16, xy.Y * 16);

                // destroy trees, houses, statues, etc
                population.RecordDestroyedLand(xy);
                
                // update the land graphics for the tile
                LevelTweaker.SmoothLevel(level.Layers[0], 16, 16);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws the pre-destruction tile at the hole with falling alpha, so the land seems to
        /// dissolve; nothing is drawn once alphaFade reaches 0.
        /// </summary>
        public void Render(Gfx.Data gfx)
        {
            if (alphaFade > 0)
            {
                Color color = new Color(255, 255, 255, alphaFade);
                gfx.CurrentSprites.Batch.Draw(level.Tileset, new Vector2(xy.X * 16, xy.Y * 16), texSource, color);
            }
        }

        /// <summary>
        /// The tileset is 16 tiles wide with 16-pixel tiles, so tile id 37 gives column 5, row 2
        /// and a source rectangle at (80, 32). The map is overwritten before the fade, so the level
        /// already holds the hole while Render still shows the old tile. Calling this again
        /// mid-destruction restarts the sequence on the new tile.
        /// </summary>
        public void DestroyLand(Point xy, bool isFast)
        {
            this.xy = xy;
            byte[][] map = level.Layers[0];
            int tileId = map[xy.Y][xy.X];
            int tx = tileId % 16;
            int ty = tileId / 16;
            this.texSource = new Rectangle(tx * 16, ty * 16, 16, 16);

            // blow a hole in the land on this tile
            map[xy.Y][xy.X] = 143;

            alphaFade = 255;
            this.isFast = isFast;
            stateTimer = 0;
            state = States.DestroyingLand;
        }

    }
}
