/*
 * Holds the 7200's saved settings as properties whose setters all go through SetProperty. Beside
 * them are read-only properties that are worked out from those settings on every read. A model is
 * created empty for deserialization, copied from another IConfigurationModel property by property,
 * or reset by SetDefaultValues from a 7200 type. The 7200 type also determines the default method.
 * ShallowClone gives a copy whose fields start equal to this one's.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Models;
using Belrador.MVVM.Attributes;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;

namespace Brivabex.Modules.Configuration.Models
{
    /// <summary>
    /// The 7200's configuration as saved in its configuration file. The 7650 settings come from
    /// ConfigurationBase; the answers about the inlets and trays are worked out from the saved
    /// values each time, so they are neither saved nor published.
    /// </summary>
    [Serializable]
    public class ConfigurationModel : ConfigurationBase, IConfigurationModel, IFileModel<ConfigurationModel>, IShallowCloneable<ConfigurationModel>
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to read the file. This
        /// constructor sets nothing, so a new model holds the types' default values until it is
        /// loaded or reset.
        /// </summary>
        public ConfigurationModel() { }

        /// <summary>
        /// Copies each settable property by name from the copy.
        /// </summary>
        internal ConfigurationModel(IConfigurationModel copy)
        {
            // GetType() takes the properties of the runtime type, including public inherited ones.
            // Each value is read from the copy's property of the same name.
            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                // Read-only properties, such as the worked-out ones, are skipped. Every writable
                // public property is copied.
                if (propertyInfo.CanWrite)
                    propertyInfo.SetValue(this, copy.GetType().GetProperty(propertyInfo.Name).GetValue(copy));
            }
        }

        #region Properties

        private double _AcceptableMinSampleVolumePercentage;
        public double AcceptableMinSampleVolumePercentage
        {
            get { return _AcceptableMinSampleVolumePercentage; }
            set { SetProperty(ref _AcceptableMinSampleVolumePercentage, value); }
        }

        private MethodTypes _DefaultMethod;
        public MethodTypes DefaultMethod
        {
            get { return _DefaultMethod; }
            set { SetProperty(ref _DefaultMethod, value); }
        }

        /// <summary>
        /// SetDefaultValues derives DefaultMethod from this value, but setting it later does not
        /// change DefaultMethod by itself.
        /// </summary>
        private E7200Types _E7200Value;
        public E7200Types E7200Value
        {
            get { return _E7200Value; }
            set { SetProperty(ref _E7200Value, value); }
        }

        private E7650Types _E7650Value;
        public E7650Types E7650Value
        {
            get { return _E7650Value; }
            set { SetProperty(ref _E7650Value, value); }
        }

        private byte _ExtraCryo;
        public byte ExtraCryo
        {
            get { return _ExtraCryo; }
            set { SetProperty(ref _ExtraCryo, value); }
        }

        private double _GCWaitTimeOut;
        public double GCWaitTimeOut
        {
            get { return _GCWaitTimeOut; }
            set { SetProperty(ref _GCWaitTimeOut, value); }
        }

        private byte _HighFlowPVStartingDAC;
        public byte HighFlowPVStartingDAC
        {
            get { return _HighFlowPVStartingDAC; }
            set { SetProperty(ref _HighFlowPVStartingDAC, value); }
        }

        private double _InjectionStabilizationDelayDuration;
        public double InjectionStabilizationDelayDuration
        {
            get { return _InjectionStabilizationDelayDuration; }
            set { SetProperty(ref _InjectionStabilizationDelayDuration, value); }
        }

        private double _InjFocuserDuration;
        public double InjFocuserDuration
        {
            get { return _InjFocuserDuration; }
            set { SetProperty(ref _InjFocuserDuration, value); }
        }

        /// <summary>
        /// The inlet values feed the display names below, and the Has properties are worked out
        /// from this model's settings. All of these are recomputed on each read, so they follow the
        /// inlets as they are at that read.
        /// </summary>
        private InletTypes _InletFourValue;
        public InletTypes InletFourValue
        {
            get { return _InletFourValue; }
            set { SetProperty(ref _InletFourValue, value); }
        }

        private InletTypes _InletOneValue;
        public InletTypes InletOneValue
        {
            get { return _InletOneValue; }
            set { SetProperty(ref _InletOneValue, value); }
        }

        private InletTypes _InletThreeValue;
        public InletTypes InletThreeValue
        {
            get { return _InletThreeValue; }
            set { SetProperty(ref _InletThreeValue, value); }
        }

        private InletTypes _InletTwoValue;
        public InletTypes InletTwoValue
        {
            get { return _InletTwoValue; }
            set { SetProperty(ref _InletTwoValue, value); }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set { SetProperty(ref _InstrumentID, value); }
        }

        private double _InstrumentVolume;
        public double InstrumentVolume
        {
            get { return _InstrumentVolume; }
            set { SetProperty(ref _InstrumentVolume, value); }
        }

        private bool _Is7650F1BakeFlushEnabled;
        public bool Is7650F1BakeFlushEnabled
        {
            get { return _Is7650F1BakeFlushEnabled; }
            set { SetProperty(ref _Is7650F1BakeFlushEnabled, value); }
        }

        private bool _IsContinueOnErrorEnabled;
        public bool IsContinueOnErrorEnabled
        {
            get { return _IsContinueOnErrorEnabled; }
            set { SetProperty(ref _IsContinueOnErrorEnabled, value); }
        }

        private bool _IsCtsAutoLeakCheckEnabled;
        public bool IsCtsAutoLeakCheckEnabled
        {
            get { return _IsCtsAutoLeakCheckEnabled; }
            set { SetProperty(ref _IsCtsAutoLeakCheckEnabled, value); }
        }

        private bool _IsIdleHeatingSequential;
        public bool IsIdleHeatingSequential
        {
            get { return _IsIdleHeatingSequential; }
            set { SetProperty(ref _IsIdleHeatingSequential, value); }
        }

        private bool _IsRealTimeEnabled;
        public bool IsRealTimeEnabled
        {
            get { return _IsRealTimeEnabled; }
            set { SetProperty(ref _IsRealTimeEnabled, value); }
        }

        private bool _IsStep18Enabled;
        public bool IsStep18Enabled
        {
            get { return _IsStep18Enabled; }
            set { SetProperty(ref _IsStep18Enabled, value); }
        }

        private bool _IsVolumeMaskEnabled;
        public bool IsVolumeMaskEnabled
        {
            get { return _IsVolumeMaskEnabled; }
            set { SetProperty(ref _IsVolumeMaskEnabled, value); }
        }

        private byte _LowFlowPVStartingDAC;
        public byte LowFlowPVStartingDAC
        {
            get { return _LowFlowPVStartingDAC; }
            set { SetProperty(ref _LowFlowPVStartingDAC, value); }
        }

        private byte _M1M2FlowPVStartingDAC;
        public byte M1M2FlowPVStartingDAC
        {
            get { return _M1M2FlowPVStartingDAC; }
            set { SetProperty(ref _M1M2FlowPVStartingDAC, value); }
        }

        private bool _MonitorSampleXferLineSafetyTrips;
        public bool MonitorSampleXferLineSafetyTrips
        {
            get { return _MonitorSampleXferLineSafetyTrips; }
            set { SetProperty(ref _MonitorSampleXferLineSafetyTrips, value); }
        }

        private double _ReservoirCutoff;
        public double ReservoirCutoff
        {
            get { return _ReservoirCutoff; }
            set { SetProperty(ref _ReservoirCutoff, value); }
        }

        private VolumeTypes _ReservoirVolumeType;
        public VolumeTypes ReservoirVolumeType
        {
            get { return _ReservoirVolumeType; }
            set { SetProperty(ref _ReservoirVolumeType, value); }
        }

        #endregion Properties

        #region Worked Out Properties

        /// <summary>
        /// Each worked-out property calls an extension method with this model on every read.
        /// XmlIgnore keeps it out of the configuration file.
        /// </summary>
        [XmlIgnore, PublishIgnore]
        public bool Has7016D => IConfigurationModelExtensions.IsAnyInletA7016D(this);

        [XmlIgnore, PublishIgnore]
        public bool Has7032D => IConfigurationModelExtensions.IsAnyInletA7032D(this);

        [XmlIgnore, PublishIgnore]
        public bool Has7410 => IConfigurationModelExtensions.IsAnyInletA7410(this);

        [XmlIgnore, PublishIgnore]
        public bool Has7650 => IConfigurationModelExtensions.IsAnyInletA7650(this);

        [XmlIgnore, PublishIgnore]
        public bool HasLoopValve => IConfigurationModelExtensions.HasLoopValve(this);

        [XmlIgnore, PublishIgnore]
        public bool HasTower => IConfigurationModelExtensions.IsAnyInletATower(this);

        [XmlIgnore, PublishIgnore]
        public bool HasTowerOrAny7032 => IConfigurationModelExtensions.IsAnyInletATowerOrAny7032(this);

        /// <summary>
        /// The display name comes from the inlet value's GetDisplayName extension and is read anew
        /// each time.
        /// </summary>
        [XmlIgnore, PublishIgnore]
        public string InletFourValueDisplayName => InletFourValue.GetDisplayName();

        [XmlIgnore, PublishIgnore]
        public string InletOneValueDisplayName => InletOneValue.GetDisplayName();

        [XmlIgnore, PublishIgnore]
        public string InletThreeValueDisplayName => InletThreeValue.GetDisplayName();

        [XmlIgnore, PublishIgnore]
        public string InletTwoValueDisplayName => InletTwoValue.GetDisplayName();

        [XmlIgnore, PublishIgnore]
        public bool IsSixLTrayEnabled => IConfigurationModelExtensions.IsSixLTrayEnabled(this);

        /// <summary>
        /// The last tray positions are worked out from the current settings on each read, so a
        /// settings change shows at the next read.
        /// </summary>
        [XmlIgnore, PublishIgnore]
        public int LastTrayAPosition => IConfigurationModelExtensions.GetLastTrayAPosition(this);

        [XmlIgnore, PublishIgnore]
        public int LastTrayBPosition => IConfigurationModelExtensions.GetLastTrayBPosition(this);

        #endregion Worked Out Properties

        #region Methods

        /// <summary>
        /// The no-argument reset uses Is7200WithLoop as the 7200 type.
        /// </summary>
        public override void SetDefaultValues()
        {
            SetDefaultValues(E7200Types.Is7200WithLoop);
        }

        /// <summary>
        /// The defaults of a 7200 of the given type: its default method, as ConfigurationViewModel
        /// selects it when the type changes (a 7200 without loop runs the CTD steps, as the 7200
        /// with loop does), and for every type the same values, worked out from their uses where
        /// they can be, else the neutral ones (nothing extra, no delay, no option on).
        /// </summary>
        public void SetDefaultValues(E7200Types e7200Type)
        {
            // The base defaults come first. The 7200 type is stored next, and DefaultMethod is
            // then derived from that type.
            base.SetDefaultValues();
            E7200Value = e7200Type;
            E7650Value = E7650Types.E7650;
            // The type argument is used here rather than E7200Value, though the two are equal at
            // this point. MethodTypes.CTD is the other value that GetDefaultMethod is given.
            DefaultMethod = e7200Type.GetDefaultMethod(MethodTypes.CTD);

            // All four inlets start as single cans, so the worked-out inlet and tray properties
            // reflect four single-can inlets until the inlets change.
            InletOneValue = InletTypes.SingleCan;
            InletTwoValue = InletTypes.SingleCan;
            InletThreeValue = InletTypes.SingleCan;
            InletFourValue = InletTypes.SingleCan;
            InstrumentID = string.Empty;
            InstrumentVolume = 0;

            // The sample steps go on by themselves once half the sample volume has passed; the
            // continue-on-error check accepts no less.
            AcceptableMinSampleVolumePercentage = 50;
            // The time-out every step has unless it sets its own (minutes).
            GCWaitTimeOut = 60;
            // The sample steps need no evacuation of a reservoir at or below 3 psia.
            ReservoirCutoff = 3;
            // Only a CTS-C2 reads its reservoir volume; every other 7200 flows against 6 L.
            ReservoirVolumeType = VolumeTypes.Volume6_0;

            // The flow rate tests start the proportional valve from 0.
            HighFlowPVStartingDAC = 0;
            LowFlowPVStartingDAC = 0;
            M1M2FlowPVStartingDAC = 0;
            ExtraCryo = 0;
            InjectionStabilizationDelayDuration = 0;
            InjFocuserDuration = 0;

            Is7650F1BakeFlushEnabled = false;
            IsContinueOnErrorEnabled = false;
            IsCtsAutoLeakCheckEnabled = false;
            IsIdleHeatingSequential = false;
            IsRealTimeEnabled = false;
            IsStep18Enabled = false;
            IsVolumeMaskEnabled = false;
            MonitorSampleXferLineSafetyTrips = false;
        }

        /// <summary>
        /// MemberwiseClone copies the values; the clone shares the PropertyChanged listeners of the
        /// original until they change.
        /// </summary>
        public ConfigurationModel ShallowClone()
        {
            // MemberwiseClone keeps the runtime type, so the cast also holds for a subclass. The
            // clone's fields start equal to the original's, and because each setter replaces a
            // field, later sets on one do not reach the other.
            return (ConfigurationModel)MemberwiseClone();
        }

        #endregion Methods
    }
}
