/*
 * Owns the three rotary auto-sampler inlets and sends bulk commands to each of them, such as
 * heater setpoints, safety, refresh, calibration save and shutdown. Start builds the inlets in
 * order 1, 2, 3 from the inlet configuration, stores them under keys 1 to 3 and then aggregates
 * their safety trips. The inlet properties are null until Start runs, so any method that
 * dereferences them needs Start first. When inlet one is configured as a 7032 or 7032D, inlet two
 * becomes a disabled instrument, the setpoint methods skip it, and the indexer answers inlet 2
 * with the 7032 instrument. The constructor prepares fallback instruments for lookups that have
 * nothing real to return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Belrador.Common.Directories;
using Belrador.Common.Enums;
using Belrador.Common.Modules;
using Belrador.IMS.Valves;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Factories;
using Belrador.SL2.Interfaces;
using Prism.Events;
using UnicardController = Belrador.SL2.Controllers.UnicardController;

namespace Belrador.Instruments.AutoSamplers.Rotary
{
    /// <summary>
    /// The EventAggregator from the base class is passed to the factories for the real inlets, but
    /// not to the default 7032 and 7032D instruments.
    /// </summary>
    public sealed class RotaryAutoSamplers : EventAggregatorBindableBase
    {
        #region CONSTANTS

        /// <summary>
        /// Board numbers passed to the factories for inlets one, two and three. The default 7032
        /// and 7032D instruments also use inlet one's board number.
        /// </summary>
        private const byte INLET_ONE_BOARD_NUMBER = 7;
        private const byte INLET_TWO_BOARD_NUMBER = 8;
        private const byte INLET_THREE_BOARD_NUMBER = 9;

        #endregion // CONSTANT

        #region CONSTRUCTORS

        /// <summary>
        /// Copies the calibration, configuration and log paths out of paths and keeps the
        /// configuration for Start; no inlet is created here. The two default 7032 instruments are
        /// built now, so the Instrument7032 and Instrument7032D properties have something to return
        /// before Start runs or when inlet one is not of that type.
        /// </summary>
        public RotaryAutoSamplers(IEventAggregator eventAggregator, InletConfiguration configurationItem, IPaths paths, bool isTestMode = false) : base(eventAggregator)
        {
            _InletConfiguration = configurationItem;
            _CalibrationPath = paths.Calibration;
            _SettingsPath = paths.Configuration;
            _LogDirectory = paths.Logs;
            _IsTestMode = isTestMode;

            // Fallback returned by the indexers for unknown inlet numbers, unparsable strings and
            // lookup exceptions. It is built with empty paths and board 0.
            _DefaultDisabledRotaryInstrument = RotaryInstrumentFactory.CreateDisabledRotaryInstrument("", "", 0, _LogDirectory);

            CreateAndSetDefaultInstrument7032();
            CreateAndSetDefaultInstrument7032D();
        }

        #endregion // CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Both flags are set by CreateInlet1 from inlet one's configuration and stay false until
        /// Start runs.
        /// </summary>
        public bool Has7032 { get; private set; }
        public bool Has7032D { get; private set; }
        /// <summary>
        /// True for either variant. It decides whether inlet two takes part in the setpoint
        /// methods.
        /// </summary>
        public bool HasAny7032 => Has7032 || Has7032D;

        /// <summary>
        /// Applies method setpoints to the rotary valve, transfer line and sample zones of each
        /// communicating inlet, and turns all zones off on an inlet that is not communicating. The
        /// second argument to SetSetpoint is 180 everywhere except on inlet one's rotary valve,
        /// which gets 255 when inlet one is any 7032 type.
        /// </summary>
        public void SetRotaryAutoSamplerMethodSetpoints(IRotaryAutoSamplerMethodSetpoints setpoints)
        {
            if (Inlet1.IsCommunicating)
            {
                byte inlet1ValveTemperature = 180;
                if (Inlet1.RotaryType.IsAny7032()) inlet1ValveTemperature = 255;
                var temperatureZones1 = Inlet1.TemperatureZones;
                temperatureZones1.RotaryValve.Controller.SetSetpoint(setpoints.RAS1ValveTemperature, inlet1ValveTemperature);
                temperatureZones1.TransferLine.Controller.SetSetpoint(setpoints.RAS1TransferLineTemperature, 180);
                temperatureZones1.Sample.Controller.SetSetpoint(setpoints.RAS1SampleTemperature, 180);
            }
            else Inlet1.TemperatureZones.TurnOffAllZones();

            // With a 7032 or 7032D on inlet one, inlet two is the disabled instrument built by
            // CreateInlet2. Here it gets neither setpoints nor a zone shutdown.
            if (!HasAny7032)
            {
                if (Inlet2.IsCommunicating)
                {
                    var temperatureZones2 = Inlet2.TemperatureZones;
                    temperatureZones2.RotaryValve.Controller.SetSetpoint(setpoints.RAS2ValveTemperature, 180);
                    temperatureZones2.TransferLine.Controller.SetSetpoint(setpoints.RAS2TransferLineTemperature, 180);
                    temperatureZones2.Sample.Controller.SetSetpoint(setpoints.RAS2SampleTemperature, 180);
                }
                else Inlet2.TemperatureZones.TurnOffAllZones();
            }

            if (Inlet3.IsCommunicating)
            {
                var temperatureZones3 = Inlet3.TemperatureZones;
                temperatureZones3.RotaryValve.Controller.SetSetpoint(setpoints.RAS3ValveTemperature, 180);
                temperatureZones3.TransferLine.Controller.SetSetpoint(setpoints.RAS3TransferLineTemperature, 180);
                temperatureZones3.Sample.Controller.SetSetpoint(setpoints.RAS3SampleTemperature, 180);
            }
            else Inlet3.TemperatureZones.TurnOffAllZones();
        }

        /// <summary>
        /// Follows the same pattern as the method setpoints, but for idle: only the rotary valve
        /// and transfer line get setpoints, and the sample heater is switched off on each
        /// communicating inlet. A non-communicating inlet has all its zones turned off.
        /// </summary>
        public void SetRotaryAutoSamplerIdleSetpoints(IRotaryAutoSamplerIdleSetpoints setpoints)
        {
            if (Inlet1.IsCommunicating)
            {
                byte inlet1ValveTemperature = 180;
                if (Inlet1.RotaryType.IsAny7032()) inlet1ValveTemperature = 255;
                var temperatureZones1 = Inlet1.TemperatureZones;
                temperatureZones1.RotaryValve.Controller.SetSetpoint(setpoints.IdleTower1Rotary, inlet1ValveTemperature);
                temperatureZones1.TransferLine.Controller.SetSetpoint(setpoints.IdleTower1TransferLine, 180);
                temperatureZones1.Sample.Controller.TurnOffHeater();
            }
            else Inlet1.TemperatureZones.TurnOffAllZones();

            // Inlet two is skipped for the same reason as in SetRotaryAutoSamplerMethodSetpoints.
            if (!HasAny7032)
            {
                if (Inlet2.IsCommunicating)
                {
                    var temperatureZones2 = Inlet2.TemperatureZones;
                    temperatureZones2.RotaryValve.Controller.SetSetpoint(setpoints.IdleTower2Rotary, 180);
                    temperatureZones2.TransferLine.Controller.SetSetpoint(setpoints.IdleTower2TransferLine, 180);
                    temperatureZones2.Sample.Controller.TurnOffHeater();
                }
                else Inlet2.TemperatureZones.TurnOffAllZones();
            }

            if (Inlet3.IsCommunicating)
            {
                var temperatureZones3 = Inlet3.TemperatureZones;
                temperatureZones3.RotaryValve.Controller.SetSetpoint(setpoints.IdleTower3Rotary, 180);
                temperatureZones3.TransferLine.Controller.SetSetpoint(setpoints.IdleTower3TransferLine, 180);
                temperatureZones3.Sample.Controller.TurnOffHeater();
            }
            else Inlet3.TemperatureZones.TurnOffAllZones();
        }

        /// <summary>
        /// Set by Start through CreateInlet1, CreateInlet2 and CreateInlet3. Null before Start
        /// runs.
        /// </summary>
        public RotaryInstrumentBase Inlet1 { get; private set; }
        public RotaryInstrumentBase Inlet2 { get; private set; }
        public RotaryInstrumentBase Inlet3 { get; private set; }
        /// <summary>
        /// Returns inlet one when it really is an Instrument7032, and otherwise the default built
        /// in the constructor. The result is therefore non-null whenever the factory built an
        /// Instrument7032 for the default.
        /// </summary>
        public Instrument7032 Instrument7032
        {
            get
            {
                if (Inlet1 is Instrument7032 instrumnet) return instrumnet;
                return _DefaultInstrument7032;
            }
        }
        /// <summary>
        /// Returns inlet one when it is an Instrument7032D, and otherwise the default built in the
        /// constructor.
        /// </summary>
        public Instrument7032D Instrument7032D
        {
            get
            {
                if (Inlet1 is Instrument7032D instrument) return instrument;
                return _DefaultInstrument7032D;
            }
        }

        /// <summary>
        /// Aggregate of the three inlets' safety trips, named after this class. Null until Start
        /// runs.
        /// </summary>
        public ISafetyTrips SafetyTrips { get; private set; }

        #endregion // PROPERTIES

        #region INDEXERS

        /// <summary>
        /// Casts the tower enum to its integer value and defers to the integer indexer.
        /// </summary>
        public RotaryInstrumentBase this[TowerSelect tower] { get { return this[(int)tower]; } }

        /// <summary>
        /// Maps an inlet number to its instrument. For inlet 2 with a 7032 on inlet one, the answer
        /// is the Instrument7032 property (inlet one itself, or the default), not the disabled
        /// instrument stored under key 2; 7032D is checked next. Numbers with no entry, such as 0
        /// or 4, and any lookup made before Start return the default disabled instrument.
        /// </summary>
        public RotaryInstrumentBase this[int inlet]
        {
            get
            {
                try
                {
                    if (Has7032 && inlet == 2) return Instrument7032;
                    if (Has7032D && inlet == 2) return Instrument7032D;
                    return _RotaryInstruments.ContainsKey(inlet) ? _RotaryInstruments[inlet] : _DefaultDisabledRotaryInstrument;
                }
                catch (Exception ex)
                {
                    // An exception during the lookup is written to debug output and turned into
                    // the disabled instrument, so the indexer does not throw.
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                    return _DefaultDisabledRotaryInstrument;
                }
            }
        }

        /// <summary>
        /// Parses the text as an integer and uses the integer indexer, so "3" gives inlet three.
        /// Text that does not parse, including null, gives the disabled instrument.
        /// </summary>
        public RotaryInstrumentBase this[string inlet]
        {
            get
            {
                int i;
                if (int.TryParse(inlet, out i)) return this[i];
                return _DefaultDisabledRotaryInstrument;
            }
        }

        #endregion // INDEXERS

        #region METHODS

        /// <summary>
        /// Turns all zones off through SetIdleAllHeaters. It does not call ShutDownAllZones.
        /// </summary>
        public void HeatersOff()
        {
            SetIdleAllHeaters();
        }

        /// <summary>
        /// Casts each inlet to UnicardController before refreshing it, so Start must have run.
        /// </summary>
        public void Refresh()
        {
            ((UnicardController)Inlet1).Refresh();
            ((UnicardController)Inlet2).Refresh();
            ((UnicardController)Inlet3).Refresh();
        }

        /// <summary>
        /// Resets safety on every inlet's temperature zones, including the disabled inlet two.
        /// </summary>
        public void ResetThermoCoupleSafety()
        {
            Inlet1.TemperatureZones.ResetSafety();
            Inlet2.TemperatureZones.ResetSafety();
            Inlet3.TemperatureZones.ResetSafety();
        }

        /// <summary>
        /// Runs the zones' Safety routine on inlets one, two and three in that order.
        /// </summary>
        public void Safety()
        {
            Inlet1.TemperatureZones.Safety();
            Inlet2.TemperatureZones.Safety();
            Inlet3.TemperatureZones.Safety();
        }

        public void SaveCalibrationData()
        {
            ((UnicardController)Inlet1).SaveCalibrationData();
            ((UnicardController)Inlet2).SaveCalibrationData();
            ((UnicardController)Inlet3).SaveCalibrationData();
        }

        public void SendLinkActive()
        {
            ((UnicardController)Inlet1).SendLinkActive();
            ((UnicardController)Inlet2).SendLinkActive();
            ((UnicardController)Inlet3).SendLinkActive();
        }

        public void SetIdleAllHeaters()
        {
            Inlet1.TemperatureZones.TurnOffAllZones();
            Inlet2.TemperatureZones.TurnOffAllZones();
            Inlet3.TemperatureZones.TurnOffAllZones();
        }

        /// <summary>
        /// Uses ShutDownAllZones, unlike SetIdleAllHeaters, which uses TurnOffAllZones.
        /// </summary>
        public void ShutDownAllHeaters()
        {
            Inlet1.TemperatureZones.ShutDownAllZones();
            Inlet2.TemperatureZones.ShutDownAllZones();
            Inlet3.TemperatureZones.ShutDownAllZones();
        }

        /// <summary>
        /// The null-conditional calls let this run before Start: a null inlet casts to a null
        /// controller, and the call is skipped.
        /// </summary>
        public void ShutDown()
        {
            ((UnicardController)Inlet1)?.ShutDown();
            ((UnicardController)Inlet2)?.ShutDown();
            ((UnicardController)Inlet3)?.ShutDown();
        }

        /// <summary>
        /// The inlets must be created in this order, because CreateInlet2 reads Has7032 and
        /// Has7032D, which CreateInlet1 sets. Calling Start a second time would add duplicate keys,
        /// and Dictionary.Add rejects duplicates with an exception.
        /// </summary>
        public void Start()
        {
            CreateInlet1();
            CreateInlet2();
            CreateInlet3();

            // The safety trips are gathered only after all three inlets exist, because each one is
            // read from its controller.
            SafetyTrips = ISafetyTripsFactory.AggregateSafetyTrips(nameof(RotaryAutoSamplers), new List<ISafetyTrips>()
            {
                ((UnicardController)Inlet1).SafetyTrips, ((UnicardController)Inlet2).SafetyTrips, ((UnicardController)Inlet3).SafetyTrips
            });
        }

        #endregion // METHODS

        #region HELPERS

        /// <summary>
        /// Builds a default 7032 with no event aggregator, a fresh E7032 configuration item and
        /// inlet one's board number. The as cast leaves the field null if the factory returns
        /// another type.
        /// </summary>
        private void CreateAndSetDefaultInstrument7032()
        {
            var settings = RotaryInstrumentParametersFactory.Create(null, 
                                                                    new ConfigurationItem(RotaryInletTypes.E7032), 
                                                                    _CalibrationPath,
                                                                    _SettingsPath,
                                                                    INLET_ONE_BOARD_NUMBER,
                                                                    ValveControllerType.E22,
                                                                    GCType.Agilent,
                                                                    _LogDirectory);
            _DefaultInstrument7032 = RotaryInstrumentFactory.Create(settings, _IsTestMode) as Instrument7032;
        }

        /// <summary>
        /// Builds the default 7032D the same way as the 7032 default, using the E7032D type.
        /// </summary>
        private void CreateAndSetDefaultInstrument7032D()
        {
            var settings = RotaryInstrumentParametersFactory.Create(null, 
                                                                    new ConfigurationItem(RotaryInletTypes.E7032D), 
                                                                    _CalibrationPath,
                                                                    _SettingsPath,
                                                                    INLET_ONE_BOARD_NUMBER,
                                                                    ValveControllerType.E22,
                                                                    GCType.Agilent,
                                                                    _LogDirectory);
            _DefaultInstrument7032D = RotaryInstrumentFactory.Create(settings, _IsTestMode) as Instrument7032D;
        }

        /// <summary>
        /// Creates inlet one from its configuration and turns all its zones off right after
        /// creation. It then records whether inlet one is a 7032 or 7032D and stores it under key
        /// 1.
        /// </summary>
        private void CreateInlet1()
        {
            var inlet1Settings = RotaryInstrumentParametersFactory.Create(EventAggregator,
                                                                          _InletConfiguration.InletOne, 
                                                                          _CalibrationPath,
                                                                          _SettingsPath,
                                                                          INLET_ONE_BOARD_NUMBER,
                                                                          ValveControllerType.E22,
                                                                          GCType.Agilent,
                                                                          _LogDirectory);
            Inlet1 = RotaryInstrumentFactory.Create(inlet1Settings, _IsTestMode);
            Inlet1.TemperatureZones.TurnOffAllZones();
            Has7032 = _InletConfiguration.InletOne.Is7032;
            Has7032D = _InletConfiguration.InletOne.Is7032D;
            _RotaryInstruments.Add(1, Inlet1);
        }

        private void CreateInlet2()
        {
            // A 7032 or 7032D on inlet one replaces inlet two with a disabled instrument on board
            // 8. In that case inlet two's configuration is not used.
            if (Has7032 || Has7032D) Inlet2 = RotaryInstrumentFactory.CreateDisabledRotaryInstrument(_CalibrationPath, _SettingsPath, INLET_TWO_BOARD_NUMBER, _LogDirectory);
            else
            {
                var inlet2Settings = RotaryInstrumentParametersFactory.Create(EventAggregator,
                                                                              _InletConfiguration.InletTwo,
                                                                              _CalibrationPath,
                                                                              _SettingsPath,
                                                                              INLET_TWO_BOARD_NUMBER,
                                                                              ValveControllerType.E22,
                                                                              GCType.Agilent,
                                                                              _LogDirectory);
                Inlet2 = RotaryInstrumentFactory.Create(inlet2Settings, _IsTestMode);
                Inlet2.TemperatureZones.TurnOffAllZones();
            }
            // Key 2 is filled in both branches. When either 7032 flag is set, the indexer still
            // answers inlet 2 from the 7032 properties.
            _RotaryInstruments.Add(2, Inlet2);
        }

        /// <summary>
        /// Inlet three is built from its configuration on board 9 whatever type inlet one is, and
        /// its zones are turned off right away.
        /// </summary>
        private void CreateInlet3()
        {
            var inlet3Settings = RotaryInstrumentParametersFactory.Create(EventAggregator,
                                                                          _InletConfiguration.InletThree,
                                                                          _CalibrationPath,
                                                                          _SettingsPath,
                                                                          INLET_THREE_BOARD_NUMBER,
                                                                          ValveControllerType.E22,
                                                                          GCType.Agilent,
                                                                          _LogDirectory);
            Inlet3 = RotaryInstrumentFactory.Create(inlet3Settings, _IsTestMode);
            Inlet3.TemperatureZones.TurnOffAllZones();
            _RotaryInstruments.Add(3, Inlet3);
        }

        #endregion // HELPERS

        #region FIELDS

        /// <summary>
        /// These paths are copied from IPaths in the constructor and passed to every factory call.
        /// </summary>
        private readonly string _CalibrationPath;
        private readonly string _SettingsPath;
        private readonly string _LogDirectory;
        private readonly RotaryInstrumentBase _DefaultDisabledRotaryInstrument;
        private readonly InletConfiguration _InletConfiguration;
        private readonly bool _IsTestMode;

        /// <summary>
        /// Maps inlet numbers to instruments. Keys 1 to 3 are added once, by Start.
        /// </summary>
        private readonly Dictionary<int, RotaryInstrumentBase> _RotaryInstruments = new Dictionary<int, RotaryInstrumentBase>();
        private Instrument7032 _DefaultInstrument7032;
        private Instrument7032D _DefaultInstrument7032D;

        #endregion // FIELDS
    }
}
