using System;

namespace Belrador.Common.Functions.Scientific
{
    /// <summary>
    /// Fixed-factor minute conversions; a day is 1440 minutes, so 2880 minutes gives 2 days.
    /// </summary>
    public static class TimeConverter
    {
        /// <summary>
        /// Converts a Action result time in minutes to days.
        /// </summary>
        public static double ConvertToDaysFromMinutes(double minutes)
        {
            // The double literal keeps the division in floating point, so 720 minutes gives 0.5
            // days rather than 0.
            return minutes / 1440d;
        }

        /// <summary>
        /// Converts a Action result time in minutes to hours.
        /// </summary>
        public static double ConvertToHoursFromMinutes(double minutes)
        {
            // For example, 90 minutes gives 1.5 hours.
            return minutes / 60d;
        }

        /// <summary>
        /// Converts a Action result timein days to minutes.
        /// </summary>
        public static double ConvertToMinutesFromDays(double days)
        {
            return days * 1440d;
        }


        /// <summary>
        /// Converts a Action result timein hours to minutes
        /// </summary>
        public static double ConvertToMinutesFromHours(double hours)
        {
            return hours * 60d;
        }
    }
}
