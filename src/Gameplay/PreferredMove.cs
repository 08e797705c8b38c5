/*
 * Lists of candidate unit steps toward a target, ranked by priority with 0 first. Get chooses one
 * of eight shared static lists from the signs of dx and dy.
 */
using Microsoft.Xna.Framework;

namespace RalneDor.Gameplay
{
    public class PreferredMove
    {
        public enum Dirs { Up, Left, Down, Right };
        public int Priority;
        /// <summary>
        /// Unit step: the constructor sets exactly one axis to -1 or 1 and leaves the other at 0.
        /// </summary>
        public Point Xy = Point.Zero;

        public PreferredMove(int priority, Dirs dir)
        {
            Priority = priority;
            switch (dir)
            {
                case Dirs.Left: Xy.X = -1; break;
                case Dirs.Right: Xy.X = 1; break;
                case Dirs.Up: Xy.Y = -1; break;
                case Dirs.Down: Xy.Y = 1; break;
            }
        }

        /// <summary>
        /// Only the signs of dx and dy matter: Get(3, -2) returns UpRight, where up and right rank
        /// 0 and left and down rank 1. A zero delta on both axes falls through to Right, because dy
        /// == 0 and dx &lt; 0 is false. The arrays returned are the shared static ones, so changing
        /// an element changes it for every caller.
        /// </summary>
        public static PreferredMove[] Get(int dx, int dy)
        {
            PreferredMove[] result = null;

            if (dy < 0)
            {
                result = (dx == 0) ? Up : (dx < 0) ? UpLeft : UpRight;
            }
            else if (dy == 0)
            {
                result = (dx < 0) ? Left : Right;
            }
            else
            {
                result = (dx == 0) ? Down : (dx < 0) ? DownLeft : DownRight;
            }

            return result;
        }

        /// <summary>
        /// Straight lists rank the direct move 0, both sideways moves 1 and the reverse move 2.
        /// </summary>
        public static PreferredMove[] Up = new PreferredMove[] { new PreferredMove(0, Dirs.Up), new PreferredMove(1, Dirs.Left), new PreferredMove(1, Dirs.Right), new PreferredMove(2, Dirs.Down) };
        public static PreferredMove[] Left = new PreferredMove[] { new PreferredMove(0, Dirs.Left), new PreferredMove(1, Dirs.Up), new PreferredMove(1, Dirs.Down), new PreferredMove(2, Dirs.Right) };
        public static PreferredMove[] Right = new PreferredMove[] { new PreferredMove(0, Dirs.Right), new PreferredMove(1, Dirs.Up), new PreferredMove(1, Dirs.Down), new PreferredMove(2, Dirs.Left) };
        public static PreferredMove[] Down = new PreferredMove[] { new PreferredMove(0, Dirs.Down), new PreferredMove(1, Dirs.Left), new PreferredMove(1, Dirs.Right), new PreferredMove(2, Dirs.Up) };

        /// <summary>
        /// Diagonal lists rank both moves toward the target 0 and both moves away 1, with no
        /// priority 2.
        /// </summary>
        public static PreferredMove[] UpLeft = new PreferredMove[] { new PreferredMove(0, Dirs.Up), new PreferredMove(0, Dirs.Left), new PreferredMove(1, Dirs.Right), new PreferredMove(1, Dirs.Down) };
        public static PreferredMove[] UpRight = new PreferredMove[] { new PreferredMove(0, Dirs.Up), new PreferredMove(0, Dirs.Right), new PreferredMove(1, Dirs.Left), new PreferredMove(1, Dirs.Down) };
        public static PreferredMove[] DownLeft = new PreferredMove[] { new PreferredMove(0, Dirs.Left), new PreferredMove(0, Dirs.Down), new PreferredMove(1, Dirs.Up), new PreferredMove(1, Dirs.Right) };
        public static PreferredMove[] DownRight = new PreferredMove[] { new PreferredMove(0, Dirs.Right), new PreferredMove(0, Dirs.Down), new PreferredMove(1, Dirs.Up), new PreferredMove(1, Dirs.Left) };
    }
}
