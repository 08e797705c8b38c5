// Stands in for XNA 3.1: Microsoft.Xna.Framework.Rectangle.

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// An axis-aligned rectangle in whole pixels; Right and Bottom are one past the last pixel.
    /// </summary>
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left
        {
            get { return X; }
        }

        public int Right
        {
            get { return X + Width; }
        }

        public int Top
        {
            get { return Y; }
        }

        public int Bottom
        {
            get { return Y + Height; }
        }

        /// <summary>
        /// True when the pixel (x, y) lies inside.
        /// </summary>
        public bool Contains(int x, int y)
        {
            return x >= X && x < X + Width && y >= Y && y < Y + Height;
        }

        public static bool operator ==(Rectangle a, Rectangle b)
        {
            return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        }

        public static bool operator !=(Rectangle a, Rectangle b)
        {
            return !(a == b);
        }

        public bool Equals(Rectangle other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Rectangle other && this == other;
        }

        public override int GetHashCode()
        {
            return X ^ (Y * 397) ^ (Width * 7919) ^ (Height * 104729);
        }
    }
}
