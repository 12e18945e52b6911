/*
 * Supplies fixed default voltages and an attempt count for the loop and trap valves, with one
 * constant for each member of IValvesCalibrationModel. As public const values, they are copied
 * into any referencing assembly at compile time, so changing one requires recompiling those
 * callers.
 */
namespace Brivabex.Modules.ValveCalibration.Constants
{
    public static class ValveControlDefaults
    {
        /// <summary>
        /// Loop values ascend as lower stall 1.08, lower flow 1.22, lower off 1.45, target off
        /// 1.58, upper off 1.71, upper flow 1.93 and upper stall 2.07, with flush 1.15 and inline
        /// 2.00 lying between the flow and stall limits.
        /// </summary>
        public const double LOOP_LOWER_FLOW_VOLTAGE = 1.22;
        public const double LOOP_LOWER_OFF_VOLTAGE = 1.45;
        public const double LOOP_LOWER_STALL_VOLTAGE = 1.08;
        public const double LOOP_TARGET_FLUSH = 1.15;
        public const double LOOP_TARGET_INLINE = 2.00;
        public const double LOOP_TARGET_OFF = 1.58;
        public const double LOOP_UPPER_FLOW_VOLTAGE = 1.93;
        public const double LOOP_UPPER_OFF_VOLTAGE = 1.71;
        public const double LOOP_UPPER_STALL_VOLTAGE = 2.07;
        /// <summary>
        /// Trap values follow the same order, 1.29, 1.43, 1.55, 1.68, 1.81, 1.93 and 2.07, with
        /// M2M3 1.36 and M1M2 2.00 lying between the flow and stall limits.
        /// </summary>
        public const double TRAP_LOWER_FLOW_VOLTAGE = 1.43;
        public const double TRAP_LOWER_OFF_VOLTAGE = 1.55;
        public const double TRAP_LOWER_STALL_VOLTAGE = 1.29;
        public const double TRAP_TARGET_M1M2 = 2.00;
        public const double TRAP_TARGET_M2M3 = 1.36;
        public const double TRAP_TARGET_OFF = 1.68;
        public const double TRAP_UPPER_FLOW_VOLTAGE = 1.93;
        public const double TRAP_UPPER_OFF_VOLTAGE = 1.81;
        public const double TRAP_UPPER_STALL_VOLTAGE = 2.07;
        public const int VALVE_MOVEMENT_ATTEMPTS = 4;
    }
}
