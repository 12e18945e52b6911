/*
 * Multiply a psia value by a factor to convert it. For example, SEA_LEVEL_PSIA ×
 * PSIA_TO_KILOPASCAL = 14.7 × 6.89475728 ≈ 101.35 kPa.
 */
namespace Belrador.Common.Functions.Constants
{
    public static class PressureConstants
    {
        public const double PSIA_TO_INCH_HG = 2.0360206576;
        public const double PSIA_TO_MILLIBAR = 68.9475728;
        public const double PSIA_TO_MILLIMETER_HG = 51.714924102;
        public const double PSIA_TO_TORR = 51.71493186;
        public const double PSIA_TO_KILOPASCAL = 6.89475728;
        public const double SEA_LEVEL_PSIA = 14.7;
    }
}
