/*
 * Describes the read-only configuration the application works from. It covers instrument identity
 * and volume, the type and display name of each of four inlets, flags for which inlet kinds are
 * present, starting DAC bytes for valve flows, timeouts and durations, and feature switches. It
 * inherits the E7650 autosampler IConfiguration and IGCConfiguration. Through
 * INotifyPropertyChanged, bound views refresh when an implementer raises PropertyChanged.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Inlet;
using Belrador.SL2.Interfaces;
using System.ComponentModel;

namespace Brivabex.Modules.Configuration.Models
{
    public interface IConfigurationModel : Belrador.Instruments.AutoSamplers.E7650.Interfaces.IConfiguration, IGCConfiguration, INotifyPropertyChanged
    {
        double AcceptableMinSampleVolumePercentage { get; }
        MethodTypes DefaultMethod { get; }

        E7200Types E7200Value { get; }
        byte ExtraCryo { get; }

        double GCWaitTimeOut { get; }

        bool Has7016D { get; }
        bool Has7032D { get; }
        bool Has7410 { get; }
        bool Has7650 { get; }
        bool HasLoopValve { get; }
        bool HasTower { get; }
        bool HasTowerOrAny7032 { get; }

        /// <summary>
        /// The starting DAC values are bytes, which limits them to 0 to 255.
        /// </summary>
        byte HighFlowPVStartingDAC { get; }

        double InjectionStabilizationDelayDuration { get; }
        double InjFocuserDuration { get; }

        /// <summary>
        /// Each inlet pairs an InletTypes value with a display string. The members are declared in
        /// alphabetical order (four, one, three, two), not by position.
        /// </summary>
        InletTypes InletFourValue { get; }
        string InletFourValueDisplayName { get; }

        InletTypes InletOneValue { get; }
        string InletOneValueDisplayName { get; }

        InletTypes InletThreeValue { get; }
        string InletThreeValueDisplayName { get; }

        InletTypes InletTwoValue { get; }
        string InletTwoValueDisplayName { get; }

        string InstrumentID { get; }
        double InstrumentVolume { get; }

        bool Is7650F1BakeFlushEnabled { get; }
        bool IsContinueOnErrorEnabled { get; }
        bool IsCtsAutoLeakCheckEnabled { get; }
        bool IsIdleHeatingSequential { get; }
        bool IsRealTimeEnabled { get; }

        bool IsSixLTrayEnabled { get; }
        bool IsStep18Enabled { get; }
        bool IsVolumeMaskEnabled { get; }

        int LastTrayAPosition { get; }
        int LastTrayBPosition { get; }

        byte LowFlowPVStartingDAC { get; }

        byte M1M2FlowPVStartingDAC { get; }

        bool MonitorSampleXferLineSafetyTrips { get; }

        double ReservoirCutoff { get; }
        VolumeTypes ReservoirVolumeType { get; }
    }
}
