/*
 * Lists the temperature limits for the CTSLN2 configuration, a smaller set with no gripper, oven,
 * loop, C2 or rotary autosampler zones. Its M1 and M2 minimums of -40 are below the shared 30
 * floor used by the bulkheads, and its GC transfer line and sample line minimums rise to 30.
 */
namespace Brivabex.Infrastructure.Constants
{
    public static class CTSLN2ValidationConstants
    {
        private const double CTS_MIN_TEMPERATURE = 30.0;

        public const double GC_TRANSFER_LINE_TEMPERATURE_MAX = 140.0;
        public const double GC_TRANSFER_LINE_TEMPERATURE_MIN = 30.0;

        public const double M1_BULKHEAD_TEMPERATURE_MAX = 170.0;
        public const double M1_BULKHEAD_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_TEMPERATURE_MAX = 200.0;
        public const double M1_TEMPERATURE_MIN = -40.0;

        public const double M2_BULKHEAD_TEMPERATURE_MAX = 170.0;
        public const double M2_BULKHEAD_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M2_TEMPERATURE_MAX = 210.0;
        public const double M2_TEMPERATURE_MIN = -40.0;

        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MAX = 170.0;
        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MIN = 30.0;

        public const double SAMPLE_LINE_TEMPERATURE_MAX = 150.0;
        public const double SAMPLE_LINE_TEMPERATURE_MIN = 30.0;
    }
}
