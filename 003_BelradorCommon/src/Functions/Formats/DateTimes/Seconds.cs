/*
 * Builds "message actual (setpoint) sec" lines rounded to whole seconds, so 12.6 and 30 give
 * "Purge 13 (30) sec"; the TimeSpan overload uses TotalSeconds, so 2 minutes shows as 120.
 */
using System;

namespace Belrador.Common.Functions.Formats.DateTimes
{
    public static class Seconds
    {
        public static string Format(string message, double actual, double setpoint)
        {
            return string.Format("{0} {1} ({2}) sec", message, actual.ToString("N0"), setpoint.ToString("N0"));
        }

        public static string Format(string message, TimeSpan actual, TimeSpan setpoint)
        {
            return string.Format("{0} {1} ({2}) sec", message, actual.TotalSeconds.ToString("N0"), setpoint.TotalSeconds.ToString("N0"));
        }
    }
}
