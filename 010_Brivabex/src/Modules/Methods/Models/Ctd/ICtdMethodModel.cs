/*
 * Describes the method parameters for the Ctd variant on top of the members inherited from
 * IRotaryAutoSamplerSetpoints and IE7650Setpoints. It carries Focuser and Trap3 members that the
 * C2 and Cts models do not declare. Its member list matches IMptMethodModel except for
 * IsFocuserBakeOutOverride, but here all values except one are read-only.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;

namespace Brivabex.Modules.Methods.Models.Ctd
{
    internal interface ICtdMethodModel : IRotaryAutoSamplerSetpoints, IE7650Setpoints
    {
        double Atmopshere { get; }
        double BakeOutDuration { get; }
        double BulkHead1BakeOutTemperature { get; }
        double BulkHead1DesorbTemperature { get; }
        double BulkHead1TrappingTemperature { get; }
        double BulkHead2BakeOutTemperature { get; }
        double BulkHead2DesorbTemperature { get; }
        double BulkHead2TrappingTemperature { get; }
        double CalStdPreflushDuration { get; }
        double CalStdTrappingFlowRate { get; }
        double FlushPreFlushDuration { get; }
        double FlushTrappingFlowRate { get; }
        double FlushVolume { get; }
        double FocuserBakeOutDelayDuration { get; }
        double FocuserBakeOutDuration { get; }
        GCReadyWaitOption GCReadyWaitOption { get; }
        double GCTransferLineTemperature { get; }
        double InjectionDuration { get; }
        double InstrumentVolume { get; }
        double IntStdPreflushDuration { get; }
        double IntStdTrappingFlowRate { get; }
        bool IsDowCryoFree { get; }
        bool IsExtendedGCSplitValveEnabled { get; }
        bool IsFocuserBakeOutEnabled { get; }
        /// <summary>
        /// Present here but absent from IMptMethodModel; this is the one member difference between
        /// the two lists.
        /// </summary>
        bool IsFocuserBakeOutOverride { get; }
        bool IsPostInjectionDelayGCSplitValveEnabled { get; }
        bool IsPresCompCalcEnabled { get; }
        bool IsStep19Enabled { get; }
        double M1M2TrappingFlowRate { get; }
        double M1M2Volume { get; }
        /// <summary>
        /// Declared as int while the neighbouring temperature is a double, so the percentage holds
        /// whole numbers only.
        /// </summary>
        int MixingOvenPercentage { get; }
        double MixingOvenTemperature { get; }
        double MoreM2M3Duration { get; }
        double OvenPreheatDuration { get; }
        double PostInjectDelayDuration { get; }
        double PulseEvacAttempts { get; }
        double PulseEvacInletCutOff { get; }
        double PulseEvacReservoir { get; }
        double PulseEvacReservoirCutOff { get; }
        double PulseEvacReservoirDiff { get; }
        /// <summary>
        /// The only settable member of this interface, so code holding it can switch the pulse
        /// evacuation mode while every other value stays read-only.
        /// </summary>
        PulseEvacMode PulseEvacType { get; set; }
        double PulseEvacVolumeCutOff { get; }
        double RotaryValveBlockBakeOutTemperature { get; }
        double RotaryValveBlockTemperature { get; }
        double SamplePreflushDuration { get; }
        double SampleTransferLineTemperature { get; }
        double SampleTrappingFlowRate { get; }
        double Trap1BakeOutTemperature { get; }
        double Trap1DesorbTemperature { get; }
        double Trap1PreheatTemperature { get; }
        double Trap1TrappingTemperature { get; }
        double Trap2BakeOutTemperature { get; }
        /// <summary>
        /// A Trap2 duration that the C2 and Cts models do not have; they expose
        /// Trap2PreheatDuration and Trap2M2M3Duration instead.
        /// </summary>
        double Trap2DesorbDuration { get; }
        double Trap2DesorbTemperature { get; }
        double Trap2M1M2Temperature { get; }
        double Trap2PreheatTemperature { get; }
        double Trap2TrappingTemperature { get; }
        double Trap3FocusingTemperature { get; }
        double Trap3InjectionTemperature { get; }
        double Trap3StabilizationDuration { get; }
        double Trap3Step13BakeOutDuration { get; }
        double Trap3Step3BakeOutDuration { get; }
        double Trap3TrappingTemperature { get; }
    }
}
