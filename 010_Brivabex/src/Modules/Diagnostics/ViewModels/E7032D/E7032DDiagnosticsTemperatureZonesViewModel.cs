using System;
using System.ComponentModel;
using Brivabex.Models.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.MVVM.Commands;
using Belrador.SL2.Interfaces;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// E7032 diagnostics temperature zones view model.
    /// </summary>
    public class E7032DDiagnosticsTemperatureZonesViewModel : E7032DDiagnosticsComponentViewModelBase
    {
        #region Members

        /// <summary>
        /// Temperature zones.
        /// </summary>
        private readonly E7032DTemperatureZones _TemperatureZones;

        /// <summary>
        /// Dispose switch.
        /// </summary>
        private bool _Disposed;

        #endregion

        #region Constant

        /// <summary>HEATER_MAX containing the value of type byte.</summary>
        private const byte HEATER_MAX = Byte.MaxValue;

        #endregion

        #region Members

        /// <summary>
        /// Setpoint containing the value of type double.
        /// </summary>
        private double _Setpoint;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7032DDiagnosticsTemperatureZonesViewModel()
        {
            if (IsDesignTime)
            { }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> eventAggregator containing the value of type IEventAggregator </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        internal E7032DDiagnosticsTemperatureZonesViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator, instrument)
        {
            // Returning here leaves _TemperatureZones null and skips subscribing, so Dispose must
            // tolerate a null TemperatureZones.
            if (IsDesignTime)
                return;

            _TemperatureZones = instrument.RotaryAutoSamplers.Instrument7032D.TemperatureZones;

            Initialize();
        }

        #endregion

        #region Properties
        /// <summary>
        /// TemperatureZones containing the value of type E7032DTemperatureZonesViewModel.
        /// </summary>
        public E7032DTemperatureZonesViewModel TemperatureZones { get; private set; }

        /// <summary>
        /// RotaryValveToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand RotaryValveToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// TransferLineToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand TransferLineToggleCommand
        {
            get; 
            private set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializer.
        /// </summary>
        private void Initialize()
        {
            TemperatureZones = new E7032DTemperatureZonesViewModel(EventAggregator);

            // Every heater switched on from this screen gets this fixed setpoint of 100; no input
            // changes it.
            _Setpoint = 100;

            RotaryValveToggleCommand = new BelradorCommand(RotaryValveToggleCommandExecute, CanExecute, true);

            TransferLineToggleCommand = new BelradorCommand(TransferLineToggleCommandExecute, CanExecute, true);

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            // Any property change on the zones view model is re-raised as a change of the
            // TemperatureZones property, so bindings through it refresh. The handler is removed in
            // Dispose.
            TemperatureZones.PropertyChanged += TemperatureZones_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (TemperatureZones != null)
                TemperatureZones.PropertyChanged -= TemperatureZones_PropertyChanged;
        }

        private void TemperatureZones_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(TemperatureZones));
        }

        private void RotaryValveToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            SetHeater(_TemperatureZones.RotaryValve, value);
        }

        private void TransferLineToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            SetHeater(_TemperatureZones.TransferLine, value);
        }

        private void SetHeater(ITemperatureZone<double> heater, bool turnHeaterOn)
        {
            // Switching on sets the setpoint first and then the heater maximum. Switching off
            // calls TurnOffHeater with 0 and leaves the setpoint in place.
            if (turnHeaterOn)
            {
                heater.Controller.SetSetpoint(_Setpoint);
                heater.Controller.SetHeaterMax(HEATER_MAX);
            }
            else
                heater.Controller.TurnOffHeater(0);
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Disposes when the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Unsubscribing happens before the zones view model is disposed; in a
                    // design-time instance TemperatureZones is null, and this call does nothing.
                    UnsubscribeFromEvents();

                    TemperatureZones?.Dispose();
                }

                _Disposed = true;
            }

            // The base dispose then disposes the shared 7032D instrument, on every call, outside
            // this class's guard.
            base.Dispose(disposing);
        }
        #endregion
    }
}
