/*
 * Minute-based factors; for example, 2 days × MINS_IN_DAY = 2880 minutes.
 */
namespace Belrador.Common.Functions.Constants
{
    public static class TimeConstants
    {
        public const double SECS_IN_MIN = 60.0;
        public const double MINS_IN_HOUR = 60.0;
        public const double MINS_IN_DAY = 1440.0;
    }
}
