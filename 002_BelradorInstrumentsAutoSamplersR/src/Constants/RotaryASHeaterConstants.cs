/*
 * Heater limits and setpoints for the rotary autosampler zones. Heater maximums are bytes, and 0
 * means off.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Constants
{
    public static class RotaryASHeaterConstants
    {
        /// <summary>
        /// 255 is the largest value a byte can hold; the other zones are capped lower, at 180.
        /// </summary>
        public const byte AS_7032_ROTARY_VALVE_HEATER_MAX = 255;
        public const byte AS_SAMPLE_HEATER_MAX = 180;
        public const byte AS_TRANSFER_LINE_HEATER_MAX = 180;
        public const byte AS_TOWER_ROTARY_VALVE_HEATER_MAX = 180;
        public const byte HEATER_MAX_OFF = 0;

        /// <summary>
        /// Equals the -220 reading that ITemperatureZones documents for an absent assembly.
        /// </summary>
        public const double HEATER_SETPOINT_OFF = -220;
        public const double HEATER_SETPOINT_IDLE = 0;

        /// <summary>
        /// Each shutoff band runs from -20 to 150.
        /// </summary>
        public const double ROTARYVALVE_SHUTOFF_TEMPERATURE_HIGH = 150;
        public const double ROTARYVALVE_SHUTOFF_TEMPERATURE_LOW = -20;
        public const double SAMPLE_SHUTOFF_TEMPERATURE_HIGH = 150;
        public const double SAMPLE_SHUTOFF_TEMPERATURE_LOW = -20;
        public const double SHUTOFF_LOW_TEMPERATURE = -20;
        public const double TRANSFERLINE_SHUTOFF_TEMPERATURE_HIGH = 150;
        public const double TRANSFERLINE_SHUTOFF_TEMPERATURE_LOW = -20;
    }
}
