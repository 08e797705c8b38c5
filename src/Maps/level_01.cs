/*
 * Holds one map as three static 16 by 16 byte grids, Layer_0 to Layer_2, each a jagged array of 16
 * inner arrays of 16 bytes. The data is set when the type is initialised and is read through the
 * public static fields; nothing in this class reads or changes it. Layer_0 has a value in every
 * cell, Layer_1 has a few non-zero cells among zeros, and Layer_2 is all zero.
 */
namespace RalneDor.Maps
{
    /// <summary>
    /// All the data is static, so every reader, with or without an instance, sees the same three
    /// arrays and any change written into them.
    /// </summary>
    public class level_01
    {
        /// <summary>
        /// The outer index picks one of the 16 inner arrays and the inner index picks one of its 16
        /// bytes. Every border cell is 143: all of the first and last inner arrays, and the first
        /// and last byte of every other one. The values in this layer are 143, 159, 175, 191, 207
        /// and 223, each 16 above the one before; nothing in this class gives them a meaning.
        /// </summary>
        public static byte[][] Layer_0 = new byte[16][]
        {
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 143,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 175,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 175,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 175,
                (byte) 191,
                (byte) 191,
                (byte) 191,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 207,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 223,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 143,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 159,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 175,
                (byte) 191,
                (byte) 175,
                (byte) 175,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 175,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 191,
                (byte) 175,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 159,
                (byte) 159,
                (byte) 143,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 191,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 143,
                (byte) 175,
                (byte) 191,
                (byte) 207,
                (byte) 223,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 191,
                (byte) 191,
                (byte) 175,
                (byte) 175,
                (byte) 175,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 191,
                (byte) 191,
                (byte) 207,
                (byte) 207,
                (byte) 207,
                (byte) 223,
                (byte) 223,
                (byte) 223,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 191,
                (byte) 191,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 207,
                (byte) 223,
                (byte) 143,
                (byte) 143
            },
            new byte[16]
            {
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143,
                (byte) 143
            }
        };
        /// <summary>
        /// An inner array written as new byte[16] with no list holds sixteen zeros, so nine of the
        /// sixteen inner arrays here are all zero. Only twelve cells are non-zero, seven holding 16
        /// and five holding 64, spread over inner arrays 3, 4, 6, 7, 10, 12 and 13. Inner array 3,
        /// for example, has 64 at index 10 and zero everywhere else.
        /// </summary>
        public static byte[][] Layer_1 = new byte[16][]
        {
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 64,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16],
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 64,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16],
            new byte[16],
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 64,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16],
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 64,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 64,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16]
            {
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 16,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0,
                (byte) 0
            },
            new byte[16],
            new byte[16]
        };
        /// <summary>
        /// Every inner array is declared without a list, so all 256 bytes of this layer are zero.
        /// It still has the same 16 by 16 shape as the other two layers, so code that walks all
        /// three layers the same way finds the same bounds.
        /// </summary>
        public static byte[][] Layer_2 = new byte[16][]
        {
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16],
            new byte[16]
        };
        /// <summary>
        /// The constructor does nothing; all three layers are static, so they can be reached
        /// without an instance.
        /// </summary>
        public level_01()
        {
        }
    }
}
