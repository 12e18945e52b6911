/*
 * Describes the read-only method parameters for the C2 variant, which combine the members declared
 * here with those inherited from IRotaryAutoSamplerSetpoints and IE7650Setpoints, so an
 * implementer must supply all three sets. The values are mostly doubles, with two enum-typed
 * options and one int percentage. Apart from the C2-prefixed members and
 * StageThreeBakeOutDuration, each member here also appears in ICtsMethodModel with the same type
 * and accessors. Code written only against those shared members can therefore read either model in
 * the same way.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Interfaces;

namespace Brivabex.Modules.Methods.Models.C2
{
    internal interface IC2MethodModel : IRotaryAutoSamplerSetpoints, IE7650Setpoints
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
        /// <summary>
        /// This is one of only two enum-typed members here; the other is PulseEvacType.
        /// </summary>
        GCReadyWaitOption GCReadyWaitOption { get; }
        double GCTransferLineTemperature { get; }
        double InjectionDuration { get; }
        double InstrumentVolume { get; }
        double IntStdPreflushDuration { get; }
        double IntStdTrappingFlowRate { get; }
        bool IsExtendedGCSplitValveEnabled { get; }
        bool IsPresCompCalcEnabled { get; }
        bool IsPulseVacuumBakeOutEnabled { get; }
        bool IsTwoStageBakeOutEnabled { get; }
        double LargeSampleFlushVolume { get; }
        double M1CoolPurgeVolume { get; }
        double M1MidRampTemperature { get; }
        double M1PreheatHoldDuration { get; }
        double M1M2TrappingFlowRate { get; }
        double M1M2Volume { get; }
        double M2BakeOutDuration { get; }
        /// <summary>
        /// The only int member of this interface, so unlike the doubles around it the percentage
        /// holds whole numbers only.
        /// </summary>
        int MixingOvenPercentage { get; }
        double MixingOvenTemperature { get; }
        double OvenPreheatDuration { get; }
        double PostInjectDelayDuration { get; }
        double PreM1GasFlushDuration { get; }
        /// <summary>
        /// Typed as double even though it is named as a count, so a caller that needs a whole
        /// number of attempts must round or convert it.
        /// </summary>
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
        /// The C2-prefixed members from here down, together with StageThreeBakeOutDuration, are
        /// what this model has beyond the members it shares with ICtsMethodModel.
        /// </summary>
        double C2BakeOutTemperature { get; }
        double C2DesorbTemperature { get; }
        double C2PreheatTemperature { get; }
        double C2TrappingTemperature { get; }
        double C2ColumnTrappingTemperature { get; }
        double C2ColumnInjectionTemperature { get; }
        double C2ColumnBakeOutTemperature { get; }
        double C2ColumnRampPercentage { get; }
        double C2ColumnPreheatDuration { get; }
        double C2TrapTransferDuration { get; }
        double C2TrapSeperationDuration { get; }
        double StageThreeBakeOutDuration { get; }
        double C2ColumnSeperationTemperature { get; }
        /// <summary>
        /// The only member with a setter, so code holding this interface can change this flag while
        /// every other value stays read-only.
        /// </summary>
        bool IsASPreFlushEnabled { get; set; }
        bool IsM2FlushEnabled { get; }

    }
}
