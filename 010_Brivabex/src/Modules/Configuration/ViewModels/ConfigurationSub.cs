/*
 * Exposes the instrument configuration read-only through IConfigurationModel by forwarding every
 * property to the DataModel that the DataModelSubscriber base holds. The subscriber stores no
 * values of its own. Each getter reads DataModel when it is called, so later reads return whatever
 * the base has put into DataModel after a ConfigViewModelChangedEvent. The three constructors
 * differ only in what they hand to the base: nothing, an aggregator, or an aggregator plus a
 * copied starting model. The last two also pass true.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Configuration.Models;
using Prism.Events;

namespace Brivabex.Modules.Configuration.ViewModels
{
    /// <summary>
    /// Read-only view over a ConfigurationModel held by the DataModelSubscriber base, kept up to
    /// date by the ConfigViewModelChangedEvent that ConfigurationPub publishes.
    /// </summary>
    public sealed class ConfigurationSub : DataModelSubscriber<ConfigurationModel,
        ConfigViewModelChangedEvent, ConfigViewModelChangedEventArgs, object>,
        IConfigurationModel
    {
        /// <summary>
        /// Gives the base no aggregator and no starting model.
        /// </summary>
        public ConfigurationSub()
        {
        }

        /// <summary>
        /// Gives the base the aggregator and true but no starting model, unlike the constructor
        /// below, which copies one in.
        /// </summary>
        public ConfigurationSub(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
        }

        /// <summary>
        /// The subscriber keeps its own model, so later changes to the given one do not reach it
        /// except through the event.
        /// </summary>
        public ConfigurationSub(IEventAggregator eventAggregator, IConfigurationModel configuration)
            : base(eventAggregator, new ConfigurationModel(configuration), true)
        {
        }

        /// <summary>
        /// Every getter from here down is a pass-through with no caching or conversion. Two reads
        /// can differ if DataModel changes between them, and none of these values can be set
        /// through this class.
        /// </summary>
        public double AcceptableMinSampleVolumePercentage => DataModel.AcceptableMinSampleVolumePercentage;

        public MethodTypes DefaultMethod => DataModel.DefaultMethod;

        public bool DontTurnOff4way2wayValves => DataModel.DontTurnOff4way2wayValves;

        public E7200Types E7200Value => DataModel.E7200Value;

        public E7650Types E7650Value => DataModel.E7650Value;

        /// <summary>
        /// ExtraCryo and the starting DAC values are passed on as bytes exactly as the model holds
        /// them, so they stay within 0 to 255.
        /// </summary>
        public byte ExtraCryo => DataModel.ExtraCryo;

        public GCType GCType => DataModel.GCType;

        public double GCWaitTimeOut => DataModel.GCWaitTimeOut;

        public bool Has7016D => DataModel.Has7016D;

        public bool Has7032D => DataModel.Has7032D;

        public bool Has7410 => DataModel.Has7410;

        public bool Has7650 => DataModel.Has7650;

        public bool HasLoopValve => DataModel.HasLoopValve;

        public bool HasTower => DataModel.HasTower;

        /// <summary>
        /// Read from the model as a value of its own rather than combined here from HasTower and
        /// Has7032D.
        /// </summary>
        public bool HasTowerOrAny7032 => DataModel.HasTowerOrAny7032;

        public byte HighFlowPVStartingDAC => DataModel.HighFlowPVStartingDAC;

        public double InjFocuserDuration => DataModel.InjFocuserDuration;

        public double InjectionStabilizationDelayDuration => DataModel.InjectionStabilizationDelayDuration;

        public InletTypes InletFourValue => DataModel.InletFourValue;

        /// <summary>
        /// Each inlet's display name comes from the model alongside its value. Nothing here derives
        /// one from the other, so the pair is only as consistent as DataModel keeps it.
        /// </summary>
        public string InletFourValueDisplayName => DataModel.InletFourValueDisplayName;

        public InletTypes InletOneValue => DataModel.InletOneValue;

        public string InletOneValueDisplayName => DataModel.InletOneValueDisplayName;

        public InletTypes InletThreeValue => DataModel.InletThreeValue;

        public string InletThreeValueDisplayName => DataModel.InletThreeValueDisplayName;

        public InletTypes InletTwoValue => DataModel.InletTwoValue;

        public string InletTwoValueDisplayName => DataModel.InletTwoValueDisplayName;

        public string InstrumentID => DataModel.InstrumentID;

        public double InstrumentVolume => DataModel.InstrumentVolume;

        public bool Is7650F1BakeFlushEnabled => DataModel.Is7650F1BakeFlushEnabled;

        public bool IsContinueOnErrorEnabled => DataModel.IsContinueOnErrorEnabled;

        public bool IsCtsAutoLeakCheckEnabled => DataModel.IsCtsAutoLeakCheckEnabled;

        public bool IsFixedCEnabled => DataModel.IsFixedCEnabled;

        public bool IsFixedDEnabled => DataModel.IsFixedDEnabled;

        public bool IsIdleHeatingSequential => DataModel.IsIdleHeatingSequential;

        public bool IsRealTimeEnabled => DataModel.IsRealTimeEnabled;

        public bool IsSixLTrayEnabled => DataModel.IsSixLTrayEnabled;

        public bool IsStep18Enabled => DataModel.IsStep18Enabled;

        public bool IsVolumeMaskEnabled => DataModel.IsVolumeMaskEnabled;

        /// <summary>
        /// Tray positions and run coordinates are passed through as ints with no range check here.
        /// </summary>
        public int LastTrayAPosition => DataModel.LastTrayAPosition;

        public int LastTrayBPosition => DataModel.LastTrayBPosition;

        public byte LowFlowPVStartingDAC => DataModel.LowFlowPVStartingDAC;

        public byte M1M2FlowPVStartingDAC => DataModel.M1M2FlowPVStartingDAC;

        public bool MonitorSampleXferLineSafetyTrips => DataModel.MonitorSampleXferLineSafetyTrips;

        public OvenTypes OvenType => DataModel.OvenType;

        public double ReservoirCutoff => DataModel.ReservoirCutoff;

        public VolumeTypes ReservoirVolumeType => DataModel.ReservoirVolumeType;

        public int RunCurrentX => DataModel.RunCurrentX;

        public int RunCurrentY => DataModel.RunCurrentY;

        /// <summary>
        /// TrayA and TrayB return the model's TrayOptions values directly.
        /// </summary>
        public TrayOptions TrayA => DataModel.TrayA;

        public TrayOptions TrayB => DataModel.TrayB;

        /// <summary>
        /// The ZAxis group is taken straight from the model as ints; this class sets no units or
        /// limits on them.
        /// </summary>
        public int ZAxis125ml => DataModel.ZAxis125ml;

        public int ZAxis1400ml => DataModel.ZAxis1400ml;

        public int ZAxis1400mlTov => DataModel.ZAxis1400mlTov;

        public int ZAxis1400mlTovOven => DataModel.ZAxis1400mlTovOven;

        public int ZAxis20ml => DataModel.ZAxis20ml;

        public int ZAxis250ml => DataModel.ZAxis250ml;

        public int ZAxis40ml => DataModel.ZAxis40ml;

        public int ZAxis500ml => DataModel.ZAxis500ml;

        public int ZAxis50mlHDS => DataModel.ZAxis50mlHDS;

        public int ZAxis60ml => DataModel.ZAxis60ml;

        public int ZAxisF1 => DataModel.ZAxisF1;

        public int ZAxisFixedCD => DataModel.ZAxisFixedCD;

        public int ZAxisNoSample => DataModel.ZAxisNoSample;

        public int ZAxisOven => DataModel.ZAxisOven;
    }
}
