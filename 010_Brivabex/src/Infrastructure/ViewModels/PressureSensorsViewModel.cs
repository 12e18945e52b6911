/*
 * Puts a system pressure sensor view model and a reservoir pressure sensor view model behind one
 * object. It exposes each child's calibration item and lets callers apply the zero and gain
 * setpoints of both in a single call. The children are created either with the shared event
 * aggregator or without one, and both are disposed when this object is disposed.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brivabex.Infrastructure.ViewModels
{
    public class PressureSensorsViewModel : BelradorViewModelBase, IPressureSensors, IPressureSensors4, IPressureSensors5, IDisposable
    {
        #region Private Fields

        private ReservoirSensorViewModel _ReservoirSensorViewModel;
        private SystemSensorViewModel _SystemSensorViewModel;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// This constructor builds both children without an event aggregator, through their
        /// parameterless constructors.
        /// </summary>
        public PressureSensorsViewModel()
        {
            InitializeForDesignTime();
            if (IsDesignTime)
            {
            }
        }

        /// <summary>
        /// Outside design time both children receive the shared aggregator; in design time this
        /// constructor creates no children at all.
        /// </summary>
        internal PressureSensorsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            if (IsDesignTime)
                return;
            Initialize();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Both properties forward to the child view models and do not cache the calibration items.
        /// </summary>
        public ICalibration<double> System => _SystemSensorViewModel.System;

        public ICalibration<double> Reservoir => _ReservoirSensorViewModel.Reservoir;

        #endregion Public Properties

        #region Private Methods

        private void Initialize()
        {
            _SystemSensorViewModel = new SystemSensorViewModel(EventAggregator);
            _ReservoirSensorViewModel = new ReservoirSensorViewModel(EventAggregator);
        }

        private void InitializeForDesignTime()
        {
            _SystemSensorViewModel = new SystemSensorViewModel();
            _ReservoirSensorViewModel = new ReservoirSensorViewModel();
        }

        #endregion Private Methods

        #region IE7200DataService methods

        /// <summary>
        /// A new collection is built on each call, with Reservoir first and System second, and
        /// setpoints are applied in that order.
        /// </summary>
        internal IEnumerable<ICalibration<double>> GetPressureSensors()
        {
            return new Collection<ICalibration<double>>() { Reservoir, System };
        }

        /// <summary>
        /// For each sensor the gain setpoint is applied before the zero setpoint, starting with the
        /// reservoir and then the system sensor.
        /// </summary>
        internal void ApplyAllZeroGainSetpoints()
        {
            foreach (var pressureSensor in GetPressureSensors())
            {
                pressureSensor.Gain.ApplySetpoint();
                pressureSensor.Zero.ApplySetpoint();
            }
        }

        #endregion IE7200DataService methods

        #region IDisposable Support

        private bool _Disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The null-conditional calls cover a child that was never created, and the _Disposed flag
        /// limits the disposal to once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    _ReservoirSensorViewModel?.Dispose();
                    _SystemSensorViewModel?.Dispose();
                }
                _Disposed = true;
            }
        }

        #endregion IDisposable Support
    }
}
