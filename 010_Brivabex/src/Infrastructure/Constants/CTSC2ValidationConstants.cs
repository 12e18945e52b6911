/*
 * Sets the temperature limits for the CTSC2 configuration as MAX/MIN pairs per zone, plus one
 * duration range. It adds C2 column and C2 trap zones and M1 midramp and preheat-hold limits.
 * Unlike the CTDMPT set, its M1 and M2 minimums sit at 30 rather than below zero.
 */
namespace Brivabex.Infrastructure.Constants
{
    public static class CTSC2ValidationConstants
    {
        /// <summary>
        /// Shared minimum for the bulkheads and for the M1, M1 midramp and M2 ranges. Other zones
        /// with a 30 floor repeat the literal, so they do not follow a change here.
        /// </summary>
        private const double CTS_MIN_TEMPERATURE = 30.0;

        public const double C2_COLUMN_TEMPERATURE_MAX = 225.0;
        public const double C2_COLUMN_TEMPERATURE_MIN = 0.0;

        public const double C2_TRAP_TEMPERATURE_MAX = 230.0;
        public const double C2_TRAP_TEMPERATURE_MIN = 0.0;

        public const double GC_TRANSFER_LINE_TEMPERATURE_MAX = 140.0;
        public const double GC_TRANSFER_LINE_TEMPERATURE_MIN = 0.0;

        public const double GRIPPER_TEMPERATURE_MAX = 165.0;
        public const double GRIPPER_TEMPERATURE_MIN = 30.0;

        public const double LOOP_OR_JUNCTION_TEMPERATURE_MAX = 165.0;
        public const double LOOP_OR_JUNCTION_TEMPERATURE_MIN = 30.0;

        public const double M1_BULKHEAD_TEMPERATURE_MAX = 170.0;
        public const double M1_BULKHEAD_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_TEMPERATURE_MAX = 200.0;
        public const double M1_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        /// <summary>
        /// The midramp ceiling of 210 is above the plain M1 ceiling of 200. A value of 205 fits the
        /// midramp range but falls outside the M1 range.
        /// </summary>
        public const double M1_MIDRAMP_TEMPERATURE_MAX = 210.0;
        public const double M1_MIDRAMP_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M1_PREHEAT_HOLD_DURATION_MAX = 5.0;
        public const double M1_PREHEAT_HOLD_DURATION_MIN = 0.0;

        public const double M2_BULKHEAD_TEMPERATURE_MAX = 170.0;
        public const double M2_BULKHEAD_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double M2_TEMPERATURE_MAX = 210.0;
        public const double M2_TEMPERATURE_MIN = CTS_MIN_TEMPERATURE;

        public const double MIXING_OVEN_TEMPERATURE_MAX = 100.0;
        public const double MIXING_OVEN_TEMPERATURE_MIN = 30.0;

        public const double OVEN_TEMPERATURE_MAX = 190.0;
        public const double OVEN_TEMPERATURE_MIN = 30.0;

        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MAX = 170.0;
        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MIN = 30.0;

        public const double SAMPLE_LINE_TEMPERATURE_MAX = 130.0;
        public const double SAMPLE_LINE_TEMPERATURE_MIN = 0.0;

        public const double ROTARY_AS_TEMPERATURE_MIN = 0.0;
        public const double ROTARY_AS_TEMPERATURE_MAX = 130.0;
    }
}
