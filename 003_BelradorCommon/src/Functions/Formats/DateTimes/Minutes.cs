/*
 * Builds "message actual (setpoint) min" lines with two decimals, e.g. "Hold 1.50 (2.00) min"; the
 * TimeSpan overload uses TotalMinutes, so 90 seconds shows as 1.50.
 */
using System;

namespace Belrador.Common.Functions.Formats.DateTimes
{
    public static class Minutes
    {
        public static string Format(string message, double actual, double setpoint)
        {
            return string.Format("{0} {1} ({2}) min", message, actual.ToString("N2"), setpoint.ToString("N2"));
        }

        public static string Format(string message, TimeSpan actual, TimeSpan setpoint)
        {
            return string.Format("{0} {1} ({2}) min", message, actual.TotalMinutes.ToString("N2"), setpoint.TotalMinutes.ToString("N2"));
        }
    }
}
