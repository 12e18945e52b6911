/*
 * Maps each length unit to a label for display, or to its short unit symbol. Any value other than
 * Meter or Foot gives "None".
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    /// <summary>
    /// Both methods share the same two cases. A new length unit needs a case in each method, or it
    /// will show as "None".
    /// </summary>
    public static class LengthUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display name associated with the enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the display name</returns>
        public static string GetDisplayName(this LengthUnitOfMeasure value)
        {
            switch (value)
            {
                case LengthUnitOfMeasure.Meter:
                    return "Meter (m)";

                case LengthUnitOfMeasure.Foot:
                    return "Foot (ft)";

                // Covers any other enum value, including values cast from integers that are not
                // defined.
                default:
                    return "None";
            }
        }

        public static string GetUnitAbbreviation(this LengthUnitOfMeasure value)
        {
            switch (value)
            {
                case LengthUnitOfMeasure.Meter:
                    return "m";

                case LengthUnitOfMeasure.Foot:
                    return "ft";

                default:
                    return "None";
            }
        }
    }

}
