using Belrador.Common;
using Belrador.Common.Functions.Mathematics;

namespace Belrador.Common.Extensions.Mathematics
{
    /// <summary>
    /// Mathematics extensions.
    /// </summary>
    public static class MathematicsExtensions
    {
        /// <summary>
        /// Round nullable double with default to avoid nulls.
        /// </summary>
        /// <returns>The nullables.</returns>
        /// <param name="value">Value.</param>
        /// <param name="decimals">Decimals.</param>
        public static double? RoundNullables(this double? value, int decimals)
        {
            // A null input is passed through to Rounding, which decides what a null rounds to.
            return Rounding.RoundNullables(value, decimals);
        }

        /// <summary>
        /// Round nullable decimals with default to avoid nulls.
        /// </summary>
        /// <returns>The nullables.</returns>
        /// <param name="value">Value.</param>
        /// <param name="decimals">Decimals.</param>
        public static decimal? RoundNullables(this decimal? value, int decimals)
        {
            return Rounding.RoundNullables(value, decimals);
        }
    }
}
