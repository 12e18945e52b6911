namespace Belrador.Common.Extensions
{
    using Belrador.Common.Enums;

    /// <summary>
    /// Volume unit of measure extensions.
    /// </summary>
    public static class VolumeUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <returns>The display name.</returns>
        /// <param name="value">The volume unit.</param>
        public static string GetDisplayName(this VolumeUnitOfMeasure value)
        {
            // Any enum value without its own case, including an undefined numeric value cast to
            // the enum, falls to the default and displays as "None".
            switch (value)
            {
                // ml
                case VolumeUnitOfMeasure.Milliliters:
                    return @"Milliliter (mL)";

                // L
                case VolumeUnitOfMeasure.Liters:
                    return @"Liter (L)";

                // cc
                case VolumeUnitOfMeasure.CubicCentimeter:
                    return @"Cubic Centimeter (cc)";

                // Default.
                default:
                    return "None";
            }
        }

        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        /// <returns>The unit abbreviation.</returns>
        /// <param name="value">The volume unit.</param>
        public static string GetUnitAbbreviation(this VolumeUnitOfMeasure value)
        {
            // Unknown units give "None" here too, so callers cannot tell an unmapped unit from a
            // literal abbreviation by the return value alone.
            switch (value)
            {
                // ml
                case VolumeUnitOfMeasure.Milliliters:
                    return "mL";

                // L
                case VolumeUnitOfMeasure.Liters:
                    return "L";

                // cc
                case VolumeUnitOfMeasure.CubicCentimeter:
                    return "cc";

                // Default.
                default:
                    return "None";
            }
        }
    }
}
