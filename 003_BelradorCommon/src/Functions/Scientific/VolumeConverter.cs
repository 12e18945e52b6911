using System.Linq;

namespace Belrador.Common.Functions.Scientific
{
    /// <summary>
    /// One mL equals one cubic centimetre, so the mL and cc conversions return their input
    /// unchanged. Only litres need a factor.
    /// </summary>
    public static class VolumeConverter
    {
       /// <summary>
        /// Converts a volume from mL to cubic centimeters.
        /// </summary>
        public static double ConvertToCubicCentimeterFromMilliliters(double milliliters)
        {
            // An identity conversion; it is kept so callers can convert by unit without
            // special-casing.
            return milliliters;
        }

        /// <summary>
        /// Converts a value from cubic centimeters to mL.
        /// </summary>
        public static double ConvertToMillilitersFromCubicCentimeters(double cubicCentimeters)
        {
            return cubicCentimeters;
        }

        /// <summary>
        /// Converts a volume from cubic centimeters to liters.
        /// 1 litter = 1000 cubic centimeters
        /// </summary>
        public static double ConvertToLitersFromCubicCentimeters(double cubicCentimeters)
        {
            // For example, 1500 cc gives 1.5 L.
            return cubicCentimeters / 1000;
        }

        /// <summary>
        /// Converts a value from liters to cubic centimeters.
        /// </summary>
        public static double ConvertToCubicCentimeterFromLiters(double liters)
        {
            return liters * 1000; // Multiply by 1000 to convert back to cubic centimeters.
        }
    }
}
