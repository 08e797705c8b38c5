/*
 * Drops a meteor onto one tile. DropRock stores the tile and starts the fall. Update counts active
 * updates, and once fallTime have passed it writes the meteor into the scenery layer, crushes any
 * living member and destroys any item on that tile, then smooths the layer. Render draws the rock
 * above the tile while it falls. Init must give it a level first.
 */
using Microsoft.Xna.Framework;
using RalneDor.Data;
using RalneDor.Gamestates;
using RalneDor.Gfx;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// A meteor falls onto the chosen tile, which becomes a meteor: anyone on it is crushed, and a
    /// raft or boat on it is destroyed with all aboard.
    /// </summary>
    public class Volcano
    {
        public const byte MeteorTile = 14 * 16 + 15;
        /// <summary>
        /// The number of updates a fall lasts. Render lifts the rock (fallTime - fallTimer) * 8
        /// pixels, so it starts 256 above the tile and reaches it after 32 updates.
        /// </summary>
        private const int fallTime = 32;

        private Population population;
        private Items items;
        private Level level;
        private Point xy;
        private bool isFalling;
        private int fallTimer;

        public Volcano(Assets assets, Population population, Osd osd, Items items, AudioMngr audio)
        {
            this.population = population;
            this.items = items;
        }

        public void Init(Level level)
        {
            this.level = level;
            isFalling = false;
        }

        public void DropRock(Point xy)
        {
            this.xy = xy;
            isFalling = true;
            fallTimer = 0;
        }

        /// <summary>
        /// True on the update the meteor lands.
        /// </summary>
        public bool Update(Data.Update update, StateMngr stateMngr, bool isActive, Tutorial tutorial)
        {
            // A skipped volcano reports a landing at once, even when no rock was dropped.
            if (tutorial.ShouldSkip(Tutorial.Skips.DoVolcano))
                return true;
            if (!isActive || !isFalling)
                return false;

            fallTimer++;
            if (fallTimer < fallTime)
                return false;

            isFalling = false;
            level.Layers[0][xy.Y][xy.X] = MeteorTile;
            // Population and items use pixel positions, so the tile coordinates are scaled by 16.
            population.CrushMemberAt(xy.X * 16, xy.Y * 16);
            items.DestroyItemAt(xy.X * 16, xy.Y * 16);
            LevelTweaker.SmoothLevel(level.Layers[0], 16, 16);
            return true;
        }

        public void Render(Gfx.Data gfx)
        {
            if (isFalling)
            {
                Rectangle source = new Rectangle(15 * 16, 14 * 16, 16, 16);
                Vector2 position = new Vector2(xy.X * 16, xy.Y * 16 - (fallTime - fallTimer) * 8);
                gfx.CurrentSprites.Batch.Draw(level.Tileset, position, source, Color.White);
            }
        }
    }
}
