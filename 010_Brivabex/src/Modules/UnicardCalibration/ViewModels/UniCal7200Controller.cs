/*
 * Keeps an editable, name-indexed view of the 7200 instrument's temperature-zone and
 * pressure-sensor calibrations and routes zero and gain setpoint edits into it. Construction loads
 * the stored zero and gain setpoints, builds the name lookups and then subscribes to the
 * setpoint-changed events, so events arriving later land on components that already hold loaded
 * values. The event callbacks only assign setpoints. ApplyCalibrationData and SaveCalibrationData
 * are the separate calls that pass them on, and the Sync methods copy them onto another set of
 * calibration items. Dispose must be called to drop the event subscriptions.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Models.Instruments;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace Brivabex.Modules.UnicardCalibration.ViewModels
{
    internal class UniCal7200Controller : BelradorViewModelBase, IDisposable
    {
        #region Fields
        private readonly Instrument _Instrument;
        /// <summary>
        /// Lookups keyed by component Name, filled once in InitializeDictionaries; an event name
        /// found in neither is ignored by the callbacks.
        /// </summary>
        private Dictionary<string, ICalibration<double>> _PressureSensorsByName;
        private Dictionary<string, ITemperatureZone<double>> _TemperatureZonesByName;
        private bool _Disposed;
        #endregion

        #region Construction
        internal UniCal7200Controller(IEventAggregator eventAggregator, Instrument instrument, IConfigurationModel configuration)
            : base(eventAggregator)
        {
            _Instrument = instrument;

            _Instrument.Instrument7200.TemperatureZones.LoadAllZeroGainSetpoints();
            _Instrument.Instrument7200.PressureSensors.LoadAllZeroGainSetpoints();

            Initialize();
        }
        #endregion

        #region Properties
        internal bool IsCommunicating => _Instrument.Instrument7200.IsCommunicating;
        #endregion

        #region Methods
        private void Initialize()
        {
            InitializeDictionaries();
            SubscribeToEvents();
        }

        private void InitializeDictionaries()
        {
            _TemperatureZonesByName = new Dictionary<string, ITemperatureZone<double>>();
            foreach (var component in _Instrument.Instrument7200.GetTemperatureZones())
            {
                // Virtual zones are left out of the lookup, so events and Sync calls cannot reach
                // them by name. The cast throws InvalidCastException for a zone that does not
                // implement IVirtualUnicardComponent.
                if (((IVirtualUnicardComponent)component).IsVirtualComponent)
                    continue;

                // Add throws ArgumentException if two non-virtual zones share a name; the same
                // holds for pressure sensors below.
                _TemperatureZonesByName.Add(component.Name, component);
            }

            _PressureSensorsByName = new Dictionary<string, ICalibration<double>>();
            foreach (var component in _Instrument.Instrument7200.PressureSensors.GetPressureSensors())
                _PressureSensorsByName.Add(component.Name, component);
        }

        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<GainSetpointChangedEvent>().Subscribe(OnGainChangedCallBack);
            EventAggregator?.GetEvent<ZeroSetpointChangedEvent>().Subscribe(OnZeroChangedCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<GainSetpointChangedEvent>().Unsubscribe(OnGainChangedCallBack);
            EventAggregator?.GetEvent<ZeroSetpointChangedEvent>().Unsubscribe(OnZeroChangedCallBack);
        }

        private void OnGainChangedCallBack(GainSetpointChangedEventArgs e)
        {
            // A name present in both lookups updates only the temperature zone, because it is
            // checked first.
            if (_TemperatureZonesByName.ContainsKey(e.PropertyName))
            {
                _TemperatureZonesByName[e.PropertyName].Gain.Setpoint = e.Value;
            }
            else if(_PressureSensorsByName.ContainsKey(e.PropertyName))
            {
                _PressureSensorsByName[e.PropertyName].Gain.Setpoint = e.Value;
            }
        }

        private void OnZeroChangedCallBack(ZeroSetpointChangedEventArgs e)
        {
            if (_TemperatureZonesByName.ContainsKey(e.PropertyName))
            {
                _TemperatureZonesByName[e.PropertyName].Zero.Setpoint = e.Value;
            }
            else if (_PressureSensorsByName.ContainsKey(e.PropertyName))
            {
                _PressureSensorsByName[e.PropertyName].Zero.Setpoint = e.Value;
            }
        }

        /// <summary>
        /// The null-conditional access makes this do nothing when there is no instrument or no 7200
        /// part; zones are applied before pressure sensors.
        /// </summary>
        internal void ApplyCalibrationData()
        {
            _Instrument?.Instrument7200?.TemperatureZones.ApplyAllZeroGainSetpoints();
            _Instrument?.Instrument7200?.PressureSensors.ApplyAllZeroGainSetpoints();
        }

        internal void SaveCalibrationData()
        {
            // Applying runs before the instrument save, so one call both pushes the latest
            // event-driven setpoints and saves.
            ApplyCalibrationData();
            _Instrument?.Instrument7200?.SaveCalibrationData();
        }

        internal void SyncTemperatureZonesCalibrationData(IEnumerable<ITemperatureZone<double>> calibrationItems)
        {
            foreach (var item in calibrationItems)
            {
                // Indexing throws KeyNotFoundException for an item whose name is not in the
                // lookup, such as a virtual zone; items earlier in the sequence have already been
                // updated by then.
                var controller = _TemperatureZonesByName[item.Name];
                item.Gain.Setpoint = controller.Gain.Setpoint;
                item.Zero.Setpoint = controller.Zero.Setpoint;

                // Both setpoints are copied before either is applied, and gain is applied before
                // zero.
                item.Gain.ApplySetpoint();
                item.Zero.ApplySetpoint();
            }
        }

        internal void SyncPressureSensorsCalibrationData(IEnumerable<ICalibration<double>> calibrationItems)
        {
            foreach (var item in calibrationItems)
            {
                // Same lookup rule as the temperature zones: an unknown sensor name throws
                // KeyNotFoundException.
                var controller = _PressureSensorsByName[item.Name];
                item.Gain.Setpoint = controller.Gain.Setpoint;
                item.Zero.Setpoint = controller.Zero.Setpoint;

                item.Gain.ApplySetpoint();
                item.Zero.ApplySetpoint();
            }
        }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing happens only on the disposing path; the _Disposed flag makes every Dispose
        /// call after the first do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
        }
        #endregion
    }
}
