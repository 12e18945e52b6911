using Belrador.MVVM.Utils.Reflection;
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Enums;
using Belrador.SL2.Events;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Lib;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.Serializable;
using Belrador.SL2.Properties;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using USB = Belrador.SL2.Events;
using SLX = Belrador.SLX.Events;
using System.ComponentModel;
using Belrador.SL2.Handlers;
using Belrador.Common.Functions.Formats.Numerics;

namespace Belrador.SL2.Models {
    /// <summary>
    /// Heated zone: the value is the thermocouple reading, the setpoint and power live on the
    /// heater, and the controller runs control and safety.
    /// </summary>
    internal class TemperatureZone : UnicardComponent<TemperatureZoneEvent, TemperatureZoneEventArgs, double>, ITemperatureZone<double>, ITemperatureZone<bool>, ISafetyTripListener, IBitBdn, ITemperatureZoneConfig, IComponentSetValue<bool> {

        public TemperatureZone(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false) : base(eventAggregator, boardNumber, key, name) {
            SetIsVirtualComponent(virtualComponent);
            _ThermoCouple = new ThermoCouple(eventAggregator, boardNumber, key, name);
            _Heater = new Heater(eventAggregator, boardNumber, key, name);
            // The controller shares the same heater and thermocouple instances, so its readings
            // and outputs act on this zone's components.
            _Controller = new TemperatureZoneController(eventAggregator, BoardNumber, Name, _Heater, _ThermoCouple);
            // The controller also serves as the safety trip source and notifier.
            _Safety = _Controller;
            _SafetyTrip = _Controller;
        }

        readonly Heater _Heater;
        readonly ThermoCouple _ThermoCouple;
        readonly TemperatureZoneController _Controller;
        readonly INotifySafetyTripped _SafetyTrip;
        readonly ISafetyTripInfo _Safety;
        bool _Disposed;

        readonly PWMLookUpTable _PWMLookUp = new PWMLookUpTable();

        internal event HeaterMaxChangedEventHandler HeaterMaxChanged {
            add { _Heater.HeaterMaxChanged += value; }
            remove { _Heater.HeaterMaxChanged -= value; }
        }

        internal event ThermoCoupleChangedEventHandler ThermoCoupleChanged {
            add { _ThermoCouple.ThermoCoupleChanged += value; }
            remove { _ThermoCouple.ThermoCoupleChanged -= value; }
        }

        internal event HeaterSetpointChangedEventHandler SetpointChanged {
            add { _Heater.SetpointChanged += value; }
            remove { _Heater.SetpointChanged -= value; }
        }

        event EventHandler<SafetyEventArgs> INotifySafetyTripped.SafetyTripped {
            add { _SafetyTrip.SafetyTripped += value; }
            remove { _SafetyTrip.SafetyTripped -= value; }
        }

        /// <summary>Returns true when both the thermocouple and the heater can publish events.</summary>
        public override bool CanPublishEvents => _ThermoCouple.CanPublishEvents && _Heater.CanPublishEvents;

        /// <summary>Returns the controller of this temperature zone.</summary>
        public ITemperatureZoneController<double> Controller => _Controller;

        #region [  ISafetyTrip  ]

        /// <summary>Returns true when safety is not violated.</summary>
        public bool IsSafetyEnabled => _Controller.IsSafetyEnabled;

        /// <summary>Returns the maximum output power allowed for the heater.</summary>
        public byte HeaterMax {
            // Power values are bytes, 0 to 255.
            get { return _Heater.HeaterMax.Value; }
        }

        /// <summary>Returns the output power of the heater (0 to 255).</summary>
        public byte HeaterPower {
            get { return _Heater.HeaterPower.Value; }
        }

        /// <summary>Returns the Offset used in the power calculation.</summary>
        public int HeaterPowerOffset => _Heater.HeaterPowerOffset;

        /// <summary>Returns true when safety tripped.  Output no longer goes to the heater.  False otherwise.</summary>
        public bool IsSafetyTripped => _Safety.IsSafetyTripped;

        /// <summary>Gets the SafetyMessage with the reason(s) why the component is in safety trip. </summary>
        public string SafetyMessage => _Safety.SafetyMessage;

        #endregion

        /// <summary>Returns true when the SetpointAlias is enabled.</summary>
        public bool IsSetpointAliasEnabled => _Controller.IsSetpointAliasEnabled;

        /// <summary>Returns the setpoint used for control.</summary>
        public double Setpoint => _Heater.Value;

        bool ITemperatureZoneReadOnly<bool>.Setpoint => ((IComponentValue<bool>)_Heater).Value;

        /// <summary>Returns the 'SetpointAlias' used for display.</summary>
        /// <remarks>See <see cref="ResultPhrase.SoakTimeBegin"/> for the proper definition of SetpointAlias and how it works.</remarks>
        public double SetpointAlias => _Controller.SetpointAlias;

        /// <summary>Returns the current real-time value along with the setpoint as a string.
        /// E.g. "-250 (-250)"
        /// or with the setpoint as text "OFF" when the setpoint is -220.</summary>
        public string Status {
            get {
                double setpoint = Setpoint;
                // A setpoint of exactly -220 shows as "OFF"; this overrides the alias when both
                // apply.
                string setpointText = Setpoint.ToString("N0");
                if (IsSetpointAliasEnabled) setpointText = SetpointAlias.ToString("N0");
                if (setpoint == -220) setpointText = "OFF";
                // E.g. a reading of 149.6 with setpoint 150 gives "150 (150)".
                return string.Format("{0} ({1})", Value.ToString("N0"), setpointText);
            }
        }

        /// <summary>Gets the <see cref="TemperatureZoneTypes"/> enum type that represents this instance.</summary>
        public TemperatureZoneTypes TemperatureZoneType { get; private set; }

        bool IComponentValue<bool>.Value { get => ((IComponentValue<bool>)_Heater).Value; }

        /// <summary>
        /// The reading is the thermocouple value; SetValue writes there, not to this base.
        /// </summary>
        public override double Value { get { return _ThermoCouple.Value; } }

        #region BitBdn
        internal IHeaterConfig HeaterConfig => _Heater.HeaterConfig;

        internal double HeaterVT1 {
            get { return _Heater.HeaterVT1; }
            set { _Heater.HeaterVT1 = value; }
        }

        internal double HeaterVT2 {
            get { return _Heater.HeaterVT2; }
            set { _Heater.HeaterVT2 = value; }
        }

        #endregion

        public override void Refresh() {
            // Order matters: the base refresh updates the publish state before the controller
            // raises UI events.
            base.Refresh();        //<-- Refreshes IsVirtualComponent and CanPublishEvents
            _Controller.Refresh(); //<-- Triggers UI events on ThermoCouple, Heater, and ITemperatureZoen<double>.
        }

        public override void SetCanPublishEvents(bool value) {
            // The flag goes to both children, since CanPublishEvents needs both to be true.
            base.SetCanPublishEvents(value);
            _ThermoCouple.SetCanPublishEvents(value);
            _Heater.SetCanPublishEvents(value);
        }

        public void SetHeaterConfig(HeaterConfig value) {
            _Heater.SetHeaterConfig(value);
        }

        public void SetSafetyConfig(SafetyConfig value) {
            _Controller.SetSafetyConfig(value);
        }

        public void SetTemperatureZoneType(TemperatureZoneTypes value) {
            TemperatureZoneType = value;
        }

        /// <summary>Returns the percentage (0 to 1) value of HeaterPower. For example 0.85</summary>
        public double HeaterPowerPercent => Math.Round(HeaterPower / 255.0, 2);

        /// <summary>Sets the <paramref name="value"/> as the ordinal value of the component.</summary>
        /// <param name="value"></param>
        public override bool SetValue(double value) {
            // The controller runs on every reading, even when the value did not change; only the
            // change notice depends on the result.
            bool result = _ThermoCouple.SetValue(value);
            _Controller.Control();
            if (result) RaisePropertyChanged(nameof(Value));
            return result;
        }

        internal CalibrationItem GetCalibrationItem() {
            return new CalibrationItem {
                Key = Key,
                BoardNumber = BoardNumber,
                Gain = Gain.Value,
                Zero = Zero.Value,
            };
        }

        #region 'internal' only methods

        /// <summary>Sets the internal Heater power.</summary>
        internal bool SetHeaterPower(byte value) {
            return _Heater.HeaterPower.SetValue(value);
        }

        /// <summary>Sets the power offset on the heater.</summary>
        /// <remarks>BitBdn. = BitBdn.Generate() + Offset</remarks>
        internal void SetHeaterPowerOffset(byte value) {
            _Heater.SetHeaterPowerOffset(value);
        }

        #endregion

        #region Calibration Methods

        public override IComponentSetValue<string> DisplayName => _ThermoCouple.DisplayName;

        public virtual ICalibrationItem<int> Gain => _ThermoCouple.Gain;

        public virtual ICalibrationItem<int> Zero => _ThermoCouple.Zero;

        #endregion

        double IBitBdn.VT1 => HeaterVT1;
        double IBitBdn.VT2 => HeaterVT2;
        /// <summary>
        /// These coefficients read HeaterConfig, which must have been set through SetHeaterConfig.
        /// </summary>
        double IBitBdn.C1 => HeaterConfig.C1;
        double IBitBdn.C2 => HeaterConfig.C2;
        double IBitBdn.C3 => HeaterConfig.C3;
        byte IBitBdn.HeaterMax => HeaterMax;
        double IBitBdn.Actual => Value;
        double IBitBdn.Setpoint => Setpoint;
        ITemperatureZoneController<bool> ITemperatureZone<bool>.Controller => _Controller;

        bool IComponentSetValue<bool>.SetValue(bool value) {
            // The boolean heater setpoint is read only through this zone.
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing) {
            if (!_Disposed) {
                if (disposing) {
                    // Only the thermocouple and heater are disposed here; the controller is not.
                    _ThermoCouple?.Dispose();
                    _Heater?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
