/*
 * Rounding helpers: nullable values pass null through unchanged, and the significant-digit
 * functions scale by powers of ten around the value's magnitude.
 */
using System;

namespace Belrador.Common.Functions.Mathematics
{
    public static class Rounding
    {
        public static double? RoundNullables(double? value, int decimals)
        {
            return value == null ? value : (double?)Math.Round(value.Value, decimals);
        }

        public static decimal? RoundNullables(decimal? value, int decimals)
        {
            return value == null ? value : (decimal?)Math.Round(value.Value, decimals);
        }

        public static double RoundSignificantDigits(double value, int digits)
        {
            if (value == 0)
            {
                return 0;
            }

            // For 1234.5 with 2 digits, the scale is 10^4, 0.12345 rounds to 0.12, and the result
            // is 1200.
            var scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1);
            return scale * Math.Round(value / scale, digits);
        }

        public static double TruncateSignificantDigits(double value, int digits)
        {
            if (value == 0)
            {
                return 0;
            }

            // For 1234.5 with 2 digits, the scale is 10^2, 12.345 truncates to 12, and the result
            // is 1200; -1234.5 gives -1200, truncating toward zero.
            var scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1 - digits);
            return scale * Math.Truncate(value / scale);
        }
    }
}
