/*
 * Ties one heater and one thermocouple into a temperature zone and guards every setpoint change
 * against a latched safety trip. Control fetches the thermocouple readings once and hands the same
 * sequence to the power controller, then to the safety controller; both read back into this
 * object. When the safety controller latches a trip, its event reaches _SafetyTrip_SafetyTripped,
 * which forces heater max to 0 and the setpoint to SHUTDOWN_TEMP. While the trip stays latched and
 * safety is enabled, the guarded setters repeat that shutdown and return false instead of applying
 * values.
 */
using Belrador.Common.Functions.Mathematics;
using Range = Belrador.Common.Functions.Mathematics.Range;
using Belrador.Common.Utils;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    internal class TemperatureZoneController : EventAggregatorBase, ISafetyTripListener, ISafetyTripInfo, INotifySafetyTripped, ITemperatureZoneController<double>, ITemperatureZoneController<bool>
    {
        #region Fields (9)
        /// <summary>
        /// Setpoint written on a safety or manual shutdown; TurnOffHeater defaults to 0 instead.
        /// </summary>
        private const double SHUTDOWN_TEMP = -220.00;
        private readonly Heater _Heater;
        private readonly PowerController _PowerController;
        /// <summary>
        /// One Range reused by both IsWithinSetpointRange overloads, which overwrite its bounds on
        /// every call.
        /// </summary>
        private readonly Range _Range;
        private readonly SafetyController _SafetyController;
        private readonly ThermoCouple _ThermoCouple;
        /// <summary>
        /// Same object as _SafetyController, viewed through the interface so its explicitly
        /// implemented event can be subscribed.
        /// </summary>
        private readonly INotifySafetyTripped _SafetyTrip;
        #endregion Fields (9)

        #region Constructors (1)

        public TemperatureZoneController(IEventAggregator eventAggregator, byte boardNumber, string name, Heater heater, ThermoCouple thermocouple)
            : base(eventAggregator)
        {
            Name = name;
            BoardNumber = boardNumber;
            _Heater = heater;
            _ThermoCouple = thermocouple;
            // Both controllers get this instance and read heater power, rise and setpoint from it
            // during Control.
            _SafetyController = new SafetyController(eventAggregator, this);
            _SafetyTrip = _SafetyController;
            _PowerController = new PowerController(eventAggregator, this);
            _Range = new Range();
            _SafetyTrip.SafetyTripped += _SafetyTrip_SafetyTripped;
            IsDefaultSetpointValue = true;
        }

        #endregion Constructors (1)

        #region Events (1)

        /// <summary>
        /// Forwards subscriptions straight to the safety controller, so outside handlers get the
        /// same args, with a null sender, as the internal handler.
        /// </summary>
        event EventHandler<SafetyEventArgs> INotifySafetyTripped.SafetyTripped
        {
            add { _SafetyTrip.SafetyTripped += value; }
            remove { _SafetyTrip.SafetyTripped -= value; }
        }

        #endregion Events (1)

        public string SafetyMessage { get; private set; }

        /// <summary>
        /// SafetyTripped is also raised by a reset with a false value, hence the latch check before
        /// shutting down; SafetyMessage keeps the last trip text and a reset does not clear it.
        /// </summary>
        private void _SafetyTrip_SafetyTripped(object sender, SafetyEventArgs e)
        {
            if (_SafetyController.IsSafetyTripped)
            {
                SafetyShutDown();
                SafetyMessage = e.ToString();
            }
        }

        #region Properties (8)
        public bool IsSafetyTripped { get { return _SafetyController.IsSafetyTripped; } }

        public byte BoardNumber { get; private set; }
        public string DebugStatus { get { return $"{Name}: {Value.ToString("N0")} ({Setpoint.ToString("N0")}) M:{HeaterMax.ToString("N0")} C1:{_Heater.C1.ToString("N0")} C2:{_Heater.C2.ToString("N0")} C3:{_Heater.C3.ToString("N0")} O:{_Heater.HeaterPowerOffset.ToString("N0")} ALIAS:{SetpointAlias.ToString("N0")}"; }
        }
        string ITemperatureZoneController<double>.DebugStatus { get { return DebugStatus; } }
        public int HeaterPowerOffset
        {
            get { return _Heater.HeaterPowerOffset; }
        }

        public bool IsSafetyEnabled
        {
            get { return _SafetyController.IsSafetyEnabled; }
        }

        public string Name { get; private set; }

        internal IHeaterConfig HeaterConfig
        {
            get { return _Heater.HeaterConfig; }
        }

        internal byte HeaterMax
        {
            get { return _Heater.HeaterMax.Value; }
        }

        internal byte HeaterPower { get { return _Heater.HeaterPower.Value; } }

        internal bool IsDefaultSetpointValue { get; private set; }

        internal bool IsSetpointAliasEnabled { get { return _Heater.SetpointAliasEnable.Value; } }

        internal double? Rise { get { return _ThermoCouple.Rise; } }

        internal double Setpoint
        {
            get { return _Heater.Value; }
        }

        internal double SetpointAlias
        {
            get { return _Heater.SetpointAlias.Value; }
        }

        internal int TemperatureReadingsSize { get { return _ThermoCouple.TemperatureReadingsSize; } }
        #endregion Properties (8)

        #region Indexers (2)

        /// <summary>
        /// The double value of the zone is the measured temperature, not the setpoint.
        /// </summary>
        double IComponentValue<double>.Value
        {
            get { return _ThermoCouple.Value; }
        }
        bool IComponentValue<bool>.Value
        {
            get { return ((IComponentValue<bool>)_Heater).Value; }
        }
        #endregion Indexers (2)

        #region Methods (33)

        public void DisableSetpointAlias()
        {
            _Heater.SetpointAliasEnable.SetValue(false);
        }

        public void EnableSetpointAlias()
        {
            _Heater.SetpointAliasEnable.SetValue(true);
        }

        public string GetStatus()
        {
            return $"{Name} {_ThermoCouple.Value.ToString("N0")} ({_Heater.Value.ToString("N0")})";
        }

        public string GetStatus(string prefix)
        {
            return $"{prefix} {_ThermoCouple.Value.ToString("N0")} ({_Heater.Value.ToString("N0")})";
        }

        /// <summary>
        /// The offset shifts the setpoint before comparing: with setpoint 100 and reading 103,
        /// IsCooling() is true and IsCooling(5) is false. Equal values count as neither heating nor
        /// cooling.
        /// </summary>
        public bool IsCooling(double offset = 0)
        {
            return (_Heater.Value + offset) < _ThermoCouple.Value;
        }

        public bool IsHeating(double offset = 0)
        {
            return (_Heater.Value + offset) > _ThermoCouple.Value;
        }

        /// <summary>
        /// Desired:60, absoluteWindow:25 --> min:35, max:85
        /// </summary>
        /// <param name="absoluteWindow">The amount above and below setpoint to count as</param>
        public bool IsWithinSetpointRange(double absoluteWindow, bool isInclusive)
        {
            if (absoluteWindow < 0) throw new ArgumentOutOfRangeException(nameof(absoluteWindow));
            var min = Setpoint - absoluteWindow;
            var max = Setpoint + absoluteWindow;
            _Range.SetMin(min);
            _Range.SetMax(max);
            // Validity follows Range's own rule, and failure throws ArgumentOutOfRangeException
            // rather than returning false.
            if (!_Range.IsValid()) throw new ArgumentOutOfRangeException(nameof(_Range));
            return _Range.ContainsValue(Value, isInclusive);
        }

        public bool IsWithinSetpointRange(double min, double max, bool isInclusive)
        {
            _Range.SetMin(min);
            _Range.SetMax(max);
            if (!_Range.IsValid()) throw new ArgumentOutOfRangeException(nameof(_Range));
            return _Range.ContainsValue(Value, isInclusive);
        }

        public void Refresh()
        {
            _Heater.Refresh();
            _ThermoCouple.Refresh();
        }

        public void ResetSafety()
        {
            _SafetyController.ResetSafety();
        }

        /// <summary>
        /// While tripped with safety enabled, the change is refused and the shutdown re-applied. A
        /// real change clears the power controller's offset only when the heater controller is
        /// enabled.
        /// </summary>
        public bool SetHeaterMax(byte value)
        {
            if (IsSafetyEnabled && IsSafetyTripped)
            {
                SafetyShutDown();
                return false;
            }
            var hasChanged = _Heater.HeaterMax.SetValue(value);
            if (hasChanged && _Heater.IsControllerEnabled) _PowerController.ClearOffset();
            return hasChanged;
        }

        public void SetHeaterPowerOffset(int value)
        {
            _Heater.SetHeaterPowerOffset(value);
        }
        #endregion Methods (33)
        internal double Value
        {
            get { return _ThermoCouple.Value; }
        }

        /// <summary>
        /// Heater max is applied first and its result ignored; the return value reflects only the
        /// setpoint change.
        /// </summary>
        public bool SetSetpoint(double value, byte heaterMax)
        {
            SetHeaterMax(heaterMax);
            return SetSetpoint(value);
        }

        /// <summary>
        /// Writes the heater directly instead of through SetHeaterMax and SetSetpoint, because
        /// those call back here while tripped and would recurse without end. It leaves the power
        /// offset and IsDefaultSetpointValue untouched.
        /// </summary>
        private void SafetyShutDown()
        {
            _Heater.HeaterMax.SetValue(0);
            _Heater.SetValue(SHUTDOWN_TEMP);
        }
        public bool SetSetpoint(double value)
        {
            if (IsSafetyEnabled && IsSafetyTripped)
            {
                SafetyShutDown();
                return false;
            }
            // Read before the write so it sees the old setpoint: the flag drops only when a
            // non-zero value replaces a setpoint of 0, and nothing here sets it back to true.
            if (IsDefaultSetpointValue && Setpoint == 0 && value != 0) IsDefaultSetpointValue = false;
            var hasChanged = _Heater.SetValue(value);
            if (hasChanged && _Heater.IsControllerEnabled) _PowerController.ClearOffset();
            return hasChanged;
        }
        public bool SetSetpoint(bool value)
        {
            if (IsSafetyEnabled && IsSafetyTripped)
            {
                SafetyShutDown();
                return false;
            }
            // The bool setpoint goes to the heater's bool setter and does not clear the power
            // offset.
            return ((IComponentSetValue<bool>)_Heater).SetValue(value);
        }

        public bool SetSetpoint(bool value, byte heaterMax)
        {
            SetHeaterMax(heaterMax);
            return SetSetpoint(value);
        }

        /// <summary>
        /// Not guarded by the safety latch.
        /// </summary>
        public bool SetSetpointAlias(double value)
        {
            return _Heater.SetpointAlias.SetValue(value);
        }

        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            return SetSetpoint(value);
        }

        bool IComponentSetValue<double>.SetValue(double value)
        {
            return SetSetpoint(value);
        }

        /// <summary>
        /// Goes through the guarded setters, so while tripped each call falls back to
        /// SafetyShutDown and the end state is the same.
        /// </summary>
        public void ShutDownHeater()
        {
            SetHeaterMax(0);
            SetSetpoint(SHUTDOWN_TEMP);
        }
        public void TurnOffHeater(double setpoint = 0)
        {
            SetHeaterMax(0);
            SetSetpoint(setpoint);
        }
        /// <summary>
        /// Power control runs before the safety checks, so a trip detected in this call shuts the
        /// heater down only after this cycle's power control has run.
        /// </summary>
        internal void Control()
        {
            var readings = _ThermoCouple.TemperatureReadings();
            _PowerController.Control(readings);
            _SafetyController.Control(readings);
        }
        internal void SetHeaterConfig(HeaterConfig value)
        {
            _Heater.SetHeaterConfig(value);
        }
        /// <summary>
        /// Takes effect from the next Control call.
        /// </summary>
        internal void SetSafetyConfig(SafetyConfig value)
        {
            _SafetyController.SetSafetyConfig(value);
        }
    }
}
