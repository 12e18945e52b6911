/*
 * Gives each heated zone a fixed pair of upper and lower temperature limits, grouped under the
 * CTDMPT name, for callers that check a setpoint against the MAX and MIN values. Because these are
 * const, their values are copied into calling code at compile time, so a change only takes effect
 * once that code is rebuilt.
 */
namespace Brivabex.Infrastructure.Constants
{
    public static class CTDMPTValidationConstants
    {
        /// <summary>
        /// Shared floor for both bulkhead minimums, so changing it moves both at once. The other
        /// zones with a 30 floor repeat the literal and do not follow it.
        /// </summary>
        private const double NON_CRYO_MIN_TEMPERATURE = 30;

        public const double GC_TRANSFER_LINE_TEMPERATURE_MAX = 140;
        public const double GC_TRANSFER_LINE_TEMPERATURE_MIN = 0;

        public const double GRIPPER_TEMPERATURE_MAX = 165;
        public const double GRIPPER_TEMPERATURE_MIN = 30;

        public const double LOOP_OR_JUNCTION_TEMPERATURE_MAX = 165;
        public const double LOOP_OR_JUNCTION_TEMPERATURE_MIN = 30;

        public const double M1_BULKHEAD_TEMPERATURE_MAX = 150;
        public const double M1_BULKHEAD_TEMPERATURE_MIN = NON_CRYO_MIN_TEMPERATURE;

        public const double M1_TEMPERATURE_MAX = 230;
        /// <summary>
        /// M1, M2 and M3 are the only zones in this class whose lower limit goes below zero.
        /// </summary>
        public const double M1_TEMPERATURE_MIN = -180;

        public const double M2_BULKHEAD_TEMPERATURE_MAX = 200;
        public const double M2_BULKHEAD_TEMPERATURE_MIN = NON_CRYO_MIN_TEMPERATURE;

        public const double M2_TEMPERATURE_MAX = 230;
        public const double M2_TEMPERATURE_MIN = -180;

        public const double M3_TEMPERATURE_MIN = -190;
        public const double M3_TEMPERATURE_MAX = 230;

        public const double OVEN_TEMPERATURE_MAX = 190;
        public const double OVEN_TEMPERATURE_MIN = 30;

        public const double MIXING_OVEN_TEMPERATURE_MAX = 100;
        public const double MIXING_OVEN_TEMPERATURE_MIN = 30;

        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MAX = 170;
        public const double ROTARY_VALVE_PLATE_TEMPERATURE_MIN = 30;

        public const double SAMPLE_LINE_TEMPERATURE_MAX = 130;
        public const double SAMPLE_LINE_TEMPERATURE_MIN = 0;

        public const double ROTARY_AS_TEMPERATURE_MIN = 0;
        public const double ROTARY_AS_TEMPERATURE_MAX = 130;
    }
}
