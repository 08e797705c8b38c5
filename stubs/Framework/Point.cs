// Stands in for XNA 3.1: Microsoft.Xna.Framework.Point.

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// A pair of whole-number coordinates.
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Point Zero
        {
            get { return new Point(0, 0); }
        }

        public static bool operator ==(Point a, Point b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        /// <summary>
        /// XNA's Point declares IEquatable&lt;Point&gt;; this one has the method but not the
        /// interface.
        /// </summary>
        public bool Equals(Point other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Point other && this == other;
        }

        public override int GetHashCode()
        {
            return X ^ (Y * 397);
        }
    }
}
