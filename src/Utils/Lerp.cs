/*
 * Integer interpolation and ramp helpers. Every division is integer, so results truncate toward
 * zero and a limit or range of 0 throws DivideByZeroException; even the Vector2 versions return
 * whole numbers.
 */
using Microsoft.Xna.Framework;

namespace RalneDor.Utils
{
    public class Lerp
    {
        /// <summary>
        /// Weighted average (b * progress + a * (limit - progress)) / limit, giving a at progress 0
        /// and b at progress limit; (0,0) to (10,20) at 1 of 3 gives (3, 6). Progress outside
        /// 0..limit extrapolates, and large coordinates multiplied by progress can overflow int.
        /// </summary>
        public static Point Calc(Point a, Point b, int progress, int limit)
        {
            return new Point(
                ((b.X * progress) + (a.X * (limit - progress))) / limit,
                ((b.Y * progress) + (a.Y * (limit - progress))) / limit
            );
        }

        public static Vector2 CalcV2(Point a, Point b, int progress, int limit)
        {
            return new Vector2(
                ((b.X * progress) + (a.X * (limit - progress))) / limit,
                ((b.Y * progress) + (a.Y * (limit - progress))) / limit
            );
        }

        public static Vector2 Calc(int x1, int y1, int x2, int y2, int progress, int limit)
        {
            return new Vector2(
                ((x2 * progress) + (x1 * (limit - progress))) / limit,
                ((y2 * progress) + (y1 * (limit - progress))) / limit
            );
        }


        public static Point CalcP(int x1, int y1, int x2, int y2, int progress, int limit)
        {
            return new Point(
                ((x2 * progress) + (x1 * (limit - progress))) / limit,
                ((y2 * progress) + (y1 * (limit - progress))) / limit
            );
        }

        /// <summary>
        /// Repeating trapezoid over fullRange: rises over the first rampRange, holds outputRange,
        /// then falls over the last rampRange. With 255, 20, 100: value 10 gives 127, 50 gives 255,
        /// 90 gives (20 - 10) * 255 / 20 = 127, and 120 wraps to 20 and gives 255. Negative values
        /// keep a negative remainder and give negative output.
        /// </summary>
        public static int RampUpDown(int value, int outputRange, int rampRange, int fullRange)
        {
            int value2 = value % fullRange;
            if (value2 < rampRange)
            {
                value2 = (value2 * outputRange) / rampRange;
            }
            else if (value2 > (fullRange - rampRange))
            {
                value2 -= fullRange - rampRange;
                value2 = ((rampRange - value2) * outputRange) / rampRange;
            }
            else
            {
                value2 = outputRange;
            }

            return value2;
        }

        /// <summary>
        /// Held at outputRange from rampRange onward; value 5 of 10 with output 100 gives 50, and
        /// negative values are not clamped.
        /// </summary>
        public static int RampUp(int value, int outputRange, int rampRange)
        {
            if(value >= rampRange)   
                return outputRange;

            return (value * outputRange)/rampRange;
        }

        public static int RampDown(int value, int outputRange, int rampRange)
        {
            return outputRange - RampUp(value, outputRange, rampRange);
        }
    }
}
