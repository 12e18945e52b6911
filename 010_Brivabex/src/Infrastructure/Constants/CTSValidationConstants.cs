/*
 * Holds the MAX/MIN limits for the plain CTS configuration, including the M1 midramp and
 * preheat-hold ranges that the CTSC2 set also has. Its M2 ceiling of 240 and GC transfer line
 * ceiling of 160 are the highest among the four limit classes.
 */
namespace Brivabex.Infrastructure.Constants
{
    public static class CTSValidationConstants
    {
        /// <summary>
        /// Used for the M1 bulkhead, M1 and M1 midramp minimums. The M2 minimums state 30 directly,
        /// so they do not follow a change to this value.
        /// </summary>
        private const double CTS_MIN_TEMPERATURE = 30.0;

        public const double GC_TRANSFER_LINE_TEMPERATURE_MAX = 160.0;
        public const double GC_TRANSFER_LINE_TEMPERATURE_MIN = 0.0;

        /// <summary>
        /// Its matching minimum is declared further down, after the mixing oven limits.
        /// </summary>
        public const double M1_BULKHEAD_TEMPERATURE_MAX = 150.0;

        public const double GRIPPER_TEMPERATURE_MAX = 165.0;
        public const double GRIPPER_TEMPERATURE_MIN = 30.0;

        public const double LOOP_OR_JUNCTION_TEMPERATURE_MAX = 165.0;
        public const double LOOP_OR_JUNCTION_TEMPERATURE_MIN = 30.0;

        public const double OVEN_TEMPERATURE_MAX = 190.0;
        public const double OVEN_TEMPERATURE_MIN = 30.0;

        public const double MIXING_OVEN_TEMPERATURE_MAX = 100.0;
        public const double MIXING_OVEN_TEMPERATURE_MIN = 30.0;

        public const double M1_BULKHEAD_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_TEMPERATURE_MAX = 210.0;
        public const double M1_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_MIDRAMP_TEMPERATURE_MAX = 210.0;
        public const double M1_MIDRAMP_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_PREHEAT_HOLD_DURATION_MAX = 5.0;
        public const double M1_PREHEAT_HOLD_DURATION_MIN = 0.0;

        public const double M2_BULKHEAD_TEMPERATURE_MAX = 200.0;
        public const double M2_BULKHEAD_TEMPERATURE_MIN = 30.0;

        public const double M2_TEMPERATURE_MAX = 240.0;
        public const double M2_TEMPERATURE_MIN = 30.0;

        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MAX = 170.0;
        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MIN = 30.0;

        public const double SAMPLE_LINE_TEMPERATURE_MAX = 130.0;
        public const double SAMPLE_LINE_TEMPERATURE_MIN = 0.0;

        public const double ROTARY_AS_TEMPERATURE_MIN = 0.0;
        public const double ROTARY_AS_TEMPERATURE_MAX = 130.0;
    }
}
