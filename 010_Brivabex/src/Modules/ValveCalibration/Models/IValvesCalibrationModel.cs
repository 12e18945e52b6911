/*
 * Exposes the valve calibration values read-only, with one property for each ValveControlDefaults
 * constant and matching types: eighteen doubles and the int ValveMovementAttempts.
 */
namespace Brivabex.Modules.ValveCalibration.Models
{
    internal interface IValvesCalibrationModel
    {
        double LoopLowerFlowVoltage { get; }
        double LoopLowerOffVoltage { get; }
        double LoopLowerStallVoltage { get; }
        double LoopTargetFlush { get; }
        double LoopTargetInline { get; }
        double LoopTargetOff { get; }
        double LoopUpperFlowVoltage { get; }
        double LoopUpperOffVoltage { get; }
        double LoopUpperStallVoltage { get; }
        double TrapLowerFlowVoltage { get; }
        double TrapLowerOffVoltage { get; }
        double TrapLowerStallVoltage { get; }
        double TrapTargetM1M2 { get; }
        double TrapTargetM2M3 { get; }
        double TrapTargetOff { get; }
        double TrapUpperFlowVoltage { get; }
        double TrapUpperOffVoltage { get; }
        double TrapUpperStallVoltage { get; }
        /// <summary>
        /// The only int here, matching the VALVE_MOVEMENT_ATTEMPTS default of 4.
        /// </summary>
        int ValveMovementAttempts { get; }
    }
}
