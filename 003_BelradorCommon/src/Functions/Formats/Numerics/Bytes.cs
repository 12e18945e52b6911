/*
 * Clamps integers and doubles into the byte range before conversion, and swaps one byte value for
 * another.
 */
using System;

namespace Belrador.Common.Functions.Formats.Numerics
{
    public static class Bytes
    {
        /// <summary>
        /// Returns a valid byte to be sent to the hardware
        /// </summary>
        public static byte LimitToByte(int value)
        {
            // Out-of-range ints saturate: 300 gives 255 and -5 gives 0.
            if (value > byte.MaxValue)
                return byte.MaxValue;
            else if (value < byte.MinValue)
                return byte.MinValue;
            else
                return Convert.ToByte(value);
        }

        /// <summary>
        /// Returns a valid byte to be sent to the hardware
        /// </summary>
        public static byte LimitToByte(double value)
        {
            // In-range doubles go through Convert.ToByte, which rounds half to even: 12.5 gives 12
            // and 13.5 gives 14. NaN fails both comparisons, so Convert.ToByte throws
            // OverflowException.
            if (value > byte.MaxValue)
                return byte.MaxValue;
            else if (value < byte.MinValue)
                return byte.MinValue;
            else
                return Convert.ToByte(value);
        }

        /// <summary>
        /// Every byte already lies within 0 to 255, so the value comes back unchanged.
        /// </summary>
        public static byte LimitToByte(byte value)
        {
            if (value > byte.MaxValue)
                return byte.MaxValue;
            else if (value < byte.MinValue)
                return byte.MinValue;
            else
                return Convert.ToByte(value);
        }

        /// <summary>
        /// Extension that returns newValue only when value equals oldValue; with the defaults, 13
        /// becomes 12 and any other byte passes through.
        /// </summary>
        public static byte Replace(this byte value, byte oldValue = 13, byte newValue = 12)
        {
            if (value == oldValue)
                return newValue;
            else
                return value;
        }
    }
}
