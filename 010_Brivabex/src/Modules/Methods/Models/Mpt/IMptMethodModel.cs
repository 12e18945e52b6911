/*
 * Describes the Mpt method parameters on top of the members inherited from
 * IRotaryAutoSamplerSetpoints and IE7650Setpoints. Its member list matches ICtdMethodModel minus
 * IsFocuserBakeOutOverride. Here, however, almost every property has a setter, so code holding
 * this interface can both read and write the method values. Only MixingOvenTemperature and
 * MixingOvenPercentage are read-only.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;

namespace Brivabex.Modules.Methods.Models.Mpt
{
    internal interface IMptMethodModel : IRotaryAutoSamplerSetpoints, IE7650Setpoints
    {
        /// <summary>
        /// The setters let a caller write values directly into the model; the interface itself
        /// places no limit on which values may be assigned.
        /// </summary>
        double Atmopshere { get; set; }
        double BakeOutDuration { get; set; }
        double BulkHead1BakeOutTemperature { get; set; }
        double BulkHead1DesorbTemperature { get; set; }
        double BulkHead1TrappingTemperature { get; set; }
        double BulkHead2BakeOutTemperature { get; set; }
        double BulkHead2DesorbTemperature { get; set; }
        double BulkHead2TrappingTemperature { get; set; }
        double CalStdPreflushDuration { get; set; }
        double CalStdTrappingFlowRate { get; set; }
        double FlushPreFlushDuration { get; set; }
        double FlushTrappingFlowRate { get; set; }
        double FlushVolume { get; set; }
        double FocuserBakeOutDelayDuration { get; set; }
        double FocuserBakeOutDuration { get; set; }
        /// <summary>
        /// Settable here, whereas ICtdMethodModel exposes the same option as read-only.
        /// </summary>
        GCReadyWaitOption GCReadyWaitOption { get; set; }
        double GCTransferLineTemperature { get; set; }
        double InjectionDuration { get; set; }
        double InstrumentVolume { get; set; }
        double IntStdPreflushDuration { get; set; }
        double IntStdTrappingFlowRate { get; set; }
        bool IsDowCryoFree { get; set; }
        bool IsExtendedGCSplitValveEnabled { get; set; }
        bool IsFocuserBakeOutEnabled { get; set; }
        bool IsPostInjectionDelayGCSplitValveEnabled { get; set; }
        bool IsPresCompCalcEnabled { get; set; }
        bool IsStep19Enabled { get; set; }
        double M1M2TrappingFlowRate { get; set; }
        double M1M2Volume { get; set; }
        /// <summary>
        /// Both mixing-oven members lack a setter, so unlike the rest of this interface they cannot
        /// be assigned through it; the percentage is also the only int member.
        /// </summary>
        double MixingOvenTemperature { get; }
        int MixingOvenPercentage { get; }
        double MoreM2M3Duration { get; set; }
        double OvenPreheatDuration { get; set; }
        double PostInjectDelayDuration { get; set; }
        double PulseEvacAttempts { get; set; }
        double PulseEvacInletCutOff { get; set; }
        double PulseEvacReservoir { get; set; }
        double PulseEvacReservoirCutOff { get; set; }
        double PulseEvacReservoirDiff { get; set; }
        /// <summary>
        /// This is the same mode that ICtdMethodModel exposes as its only settable member.
        /// </summary>
        PulseEvacMode PulseEvacType { get; set; }
        double PulseEvacVolumeCutOff { get; set; }
        double RotaryValveBlockBakeOutTemperature { get; set; }
        double RotaryValveBlockTemperature { get; set; }
        double SamplePreflushDuration { get; set; }
        double SampleTransferLineTemperature { get; set; }
        double SampleTrappingFlowRate { get; set; }
        double Trap1BakeOutTemperature { get; set; }
        double Trap1DesorbTemperature { get; set; }
        double Trap1PreheatTemperature { get; set; }
        double Trap1TrappingTemperature { get; set; }
        double Trap2BakeOutTemperature { get; set; }
        double Trap2DesorbDuration { get; set; }
        double Trap2DesorbTemperature { get; set; }
        double Trap2M1M2Temperature { get; set; }
        double Trap2PreheatTemperature { get; set; }
        double Trap2TrappingTemperature { get; set; }
        double Trap3FocusingTemperature { get; set; }
        double Trap3InjectionTemperature { get; set; }
        double Trap3StabilizationDuration { get; set; }
        double Trap3Step13BakeOutDuration { get; set; }
        /// <summary>
        /// Trap3Step13BakeOutDuration and Trap3Step3BakeOutDuration are separate values, so each
        /// can be set independently.
        /// </summary>
        double Trap3Step3BakeOutDuration { get; set; }
        double Trap3TrappingTemperature { get; set; }
    }
}
