using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RalneDor.Gfx;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// Every fifth turn all land of the next height sinks, tile by tile: sandbars first, then
    /// beaches, grass, woods and mountains. Meteors never sink.
    /// </summary>
    public class TidalWave
    {
        private LandDestruction landDestruction;
        private Level level;
        private int sinkHeight;
        private List<Point> toSink;
        private bool isSinking;

        public TidalWave(Assets assets, LandDestruction landDestruction, Osd osd)
        {
            this.landDestruction = landDestruction;
        }

        public void Init(Level level)
        {
            this.level = level;
            sinkHeight = 1;
            toSink = null;
            isSinking = false;
        }

        public void PrepareForSinking()
        {
            toSink = null;
            isSinking = false;
        }

        /// <summary>
        /// Starts sinking the next tile whenever the last one is down; true once none are left. A
        /// wave the tutorial skips leaves the next height for the wave after.
        /// </summary>
        public bool Update(Tutorial tutorial)
        {
            if (tutorial.ShouldSkip(Tutorial.Skips.BigFlood))
                return true;

            if (toSink == null)
            {
                toSink = new List<Point>();
                for (int y = 0; y < level.H; y++)
                    for (int x = 0; x < level.W; x++)
                        if (sinkHeight < 6 && level.GetSceneryHeight(x, y) == sinkHeight)
                            toSink.Add(new Point(x, y));
                sinkHeight++;
            }

            if (isSinking)
                return false;
            if (toSink.Count == 0)
                return true;

            landDestruction.DestroyLand(toSink[0], true);
            toSink.RemoveAt(0);
            isSinking = true;
            return false;
        }

        public void MarkTileAsDestroyed()
        {
            isSinking = false;
        }
    }
}
