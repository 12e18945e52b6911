/*
 * Describes the method parameters for the Cts variant, adding its own members to those inherited
 * from IRotaryAutoSamplerSetpoints and IE7650Setpoints. Most of its members match IC2MethodModel
 * in type and accessors. It adds GCSplitOption, IsM2PreDesorbH2OEliminationEnabled,
 * IsSweepPurgeInletFlushEnabled, IsPressureReductionEnabled, PressureReductionSetpoint,
 * IsSystemPulseEvacEnabled and SampleLoopFlushDuration. Every value is read-only except
 * IsASPreFlushEnabled.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;

namespace Brivabex.Modules.Methods.Models.Cts
{
    internal interface ICtsMethodModel : IRotaryAutoSamplerSetpoints, IE7650Setpoints
    {
        double Atmopshere { get; }
        double BulkHead1BakeOutTemperature { get; }
        double BulkHead1DesorbTemperature { get; }
        double BulkHead1M2PreheatTemperature { get; }
        double BulkHead1PreheatTemperature { get; }
        double BulkHead1TrappingTemperature { get; }
        double BulkHead2BakeOutTemperature { get; }
        double BulkHead2DesorbTemperature { get; }
        double BulkHead2M2InjectTemperature { get; }
        double BulkHead2TrappingTemperature { get; }
        double CalStdPreflushDuration { get; }
        double CalStdTrappingFlowRate { get; }
        double FlushPreFlushDuration { get; }
        double FlushTrappingFlowRate { get; }
        double FlushVolume { get; }
        GCReadyWaitOption GCReadyWaitOption { get; }
        /// <summary>
        /// Among the method models shown, only this one declares GCSplitOption; the others expose
        /// GC split behaviour through bool flags such as IsExtendedGCSplitValveEnabled.
        /// </summary>
        GCSplitOption GCSplitOption { get; }
        double GCTransferLineTemperature { get; }
        double InjectionDuration { get; }
        double InstrumentVolume { get; }
        double IntStdPreflushDuration { get; }
        double IntStdTrappingFlowRate { get; }
        /// <summary>
        /// The sole setter in this interface, so this flag can be changed through it while all
        /// other members stay read-only.
        /// </summary>
        bool IsASPreFlushEnabled { get; set; }
        bool IsExtendedGCSplitValveEnabled { get; }
        bool IsM2PreDesorbH2OEliminationEnabled { get; }
        bool IsM2FlushEnabled { get; }
        bool IsPresCompCalcEnabled { get; }
        bool IsPulseVacuumBakeOutEnabled { get; }
        bool IsSweepPurgeInletFlushEnabled { get; }
        bool IsTwoStageBakeOutEnabled { get; }
        double LargeSampleFlushVolume { get; }
        double M1CoolPurgeVolume { get; }
        double M1MidRampTemperature { get; }
        double M1PreheatHoldDuration { get; }
        double M1M2TrappingFlowRate { get; }
        double M1M2Volume { get; }
        double M2BakeOutDuration { get; }
        /// <summary>
        /// An int, unlike the doubles around it, so the percentage holds whole numbers only.
        /// </summary>
        int MixingOvenPercentage { get; }
        double MixingOvenTemperature { get; }
        double OvenPreheatDuration { get; }
        double PostInjectDelayDuration { get; }
        double PreM1GasFlushDuration { get; }
        double PulseEvacAttempts { get; }
        double PulseEvacInletCutOff { get; }
        double PulseEvacReservoir { get; }
        double PulseEvacReservoirCutOff { get; }
        double PulseEvacReservoirDiff { get; }
        PulseEvacMode PulseEvacType { get; }
        double PulseEvacVolumeCutOff { get; }
        double RotaryValveBlockBakeOutTemperature { get; }
        double RotaryValveBlockM1M2Temperature { get; }
        double RotaryValveBlockM1PreheatTemperature { get; }
        double RotaryValveBlockM2PreheatTemperature { get; }
        double RotaryValveBlockTemperature { get; }
        double SamplePreflushDuration { get; }
        double SampleTransferLineTemperature { get; }
        double SampleTrappingFlowRate { get; }
        double SmallSampleFlushVolume { get; }
        double StageTwoBakeOutDuration { get; }
        double StageTwoBakeOutTemperature { get; }
        double Trap1BakeOutTemperature { get; }
        double Trap1DesorbTemperature { get; }
        double Trap1PreheatTemperature { get; }
        double Trap1TrappingTemperature { get; }
        double Trap2BakeOutTemperature { get; }
        double Trap2DesorbTemperature { get; }
        double Trap2M1M2Temperature { get; }
        double Trap2M2M3Duration { get; }
        double Trap2PreheatDuration { get; }
        double Trap2PreheatTemperature { get; }
        double Trap2TrappingTemperature { get; }
        /// <summary>
        /// IsPressureReductionEnabled and PressureReductionSetpoint form a flag-and-value pair; the
        /// setpoint is a separate double and can be read whether or not the flag is set.
        /// </summary>
        bool IsPressureReductionEnabled { get; }
        double PressureReductionSetpoint { get; }
        /// <summary>
        /// These two members, like the pressure-reduction pair above, are absent from
        /// IC2MethodModel.
        /// </summary>
        bool IsSystemPulseEvacEnabled { get; }
        double SampleLoopFlushDuration { get; }
    }
}
