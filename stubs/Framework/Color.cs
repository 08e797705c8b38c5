// Stands in for XNA 3.1: Microsoft.Xna.Framework.Color.

using System.Globalization;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// An RGBA colour of four bytes. ToString gives the name of a known colour, else (r,g,b,a).
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// Only ten of XNA's many named colours exist in this stub.
        /// </summary>
        private static readonly (Color Color, string Name)[] names =
        {
            (new Color(255, 255, 255, 255), "White"),
            (new Color(0, 0, 0, 255), "Black"),
            (new Color(85, 107, 47, 255), "DarkOliveGreen"),
            (new Color(255, 255, 0, 255), "Yellow"),
            (new Color(255, 165, 0, 255), "Orange"),
            (new Color(144, 238, 144, 255), "LightGreen"),
            (new Color(0, 255, 255, 255), "Cyan"),
            (new Color(255, 0, 255, 255), "Magenta"),
            (new Color(255, 160, 122, 255), "LightSalmon"),
            (new Color(0, 0, 0, 0), "TransparentBlack"),
        };

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        /// <summary>
        /// Components outside 0..255 are clamped. Byte arguments bind here too; a separate byte
        /// overload would make calls mixing int literals and bytes ambiguous.
        /// </summary>
        public Color(int r, int g, int b, int a)
        {
            R = ClampToByte(r);
            G = ClampToByte(g);
            B = ClampToByte(b);
            A = ClampToByte(a);
        }

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public static Color White
        {
            get { return names[0].Color; }
        }

        public static Color Black
        {
            get { return names[1].Color; }
        }

        public static Color DarkOliveGreen
        {
            get { return names[2].Color; }
        }

        public static Color Yellow
        {
            get { return names[3].Color; }
        }

        public static Color Orange
        {
            get { return names[4].Color; }
        }

        public static Color LightGreen
        {
            get { return names[5].Color; }
        }

        public static Color Cyan
        {
            get { return names[6].Color; }
        }

        public static Color Magenta
        {
            get { return names[7].Color; }
        }

        public static Color LightSalmon
        {
            get { return names[8].Color; }
        }

        public static Color TransparentBlack
        {
            get { return names[9].Color; }
        }

        public static bool operator ==(Color a, Color b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        }

        public static bool operator !=(Color a, Color b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Color other && this == other;
        }

        public override int GetHashCode()
        {
            return R | (G << 8) | (B << 16) | (A << 24);
        }

        /// <summary>
        /// Gives the table name, or (r,g,b,a) for an unnamed colour, where XNA's Color gives the
        /// form {R:r G:g B:b A:a}.
        /// </summary>
        public override string ToString()
        {
            foreach ((Color color, string name) in names)
            {
                if (color == this)
                {
                    return name;
                }
            }
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2},{3})", R, G, B, A);
        }

        private static byte ClampToByte(int value)
        {
            return (byte)(value < 0 ? 0 : (value > 255 ? 255 : value));
        }
    }
}
