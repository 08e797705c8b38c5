// Stands in for XNA 3.1: Microsoft.Xna.Framework.MathHelper.

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Small numeric helpers.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// Limits value to the range min..max.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value > max)
            {
                value = max;
            }
            if (value < min)
            {
                value = min;
            }
            return value;
        }
    }
}
