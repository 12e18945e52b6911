using System.Linq;

namespace Belrador.Common.Functions.Scientific
{
    /// <summary>
    /// Uses a single feet-per-metre factor in both directions, so a round trip returns the input
    /// apart from rounding.
    /// </summary>
    public static class LengthConverter
    {
        /// <summary>
        /// Converts a value from meters to feet.
        /// </summary>
        public static double ConvertToFeetFromMeters(double meters)
        {
            // For example, 100 m gives 328.08 ft.
            return meters * 3.2808;
        }

        /// <summary>
        /// Converts a value from feet to meters.
        /// </summary>
        public static double ConvertToMetersFromFeet(double feet)
        {
            return feet / 3.2808;
        }
    }
}
