/*
 * Maps time units to a capitalised plural name for display, and to a lowercase short label for
 * axes and values. Both methods cover only Minute, Hour and Day.
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class TimeUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display name associated with the enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the display name</returns>
        public static string GetDisplayName(this TimeUnitOfMeasure value)
        {
            switch (value)
            {
                case TimeUnitOfMeasure.Minute:
                    return "Minutes";

                case TimeUnitOfMeasure.Hour:
                    return "Hours";

                case TimeUnitOfMeasure.Day:
                    return "Days";

                default:
                    return "None";
            }
        }

        /// <summary>
        /// The abbreviations are lowercase plurals, so Hour gives "hours", not a single-letter
        /// symbol.
        /// </summary>
        public static string GetUnitAbbreviation(this TimeUnitOfMeasure value)
        {
            switch (value)
            {
                case TimeUnitOfMeasure.Minute:
                    return "mins";

                case TimeUnitOfMeasure.Hour:
                    return "hours";

                case TimeUnitOfMeasure.Day:
                    return "days";

                // An unhandled unit gives "None" here as well, so callers can't tell it apart from
                // the display-name fallback.
                default:
                    return "None";
            }
        }
    }

}
