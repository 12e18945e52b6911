/*
 * Exposes the eight temperature zones of a 7650 instrument for calibration and tracks whether gain
 * or zero values still need to be saved. The constructor subscribes to GainEvent and ZeroEvent,
 * creates the apply and save commands, and loads each zone's gain and zero setpoints. It then
 * clears RequireSave. Any later gain or zero event sets RequireSave. The apply command pushes the
 * gain and zero setpoints of all eight zones without touching that flag. The save command calls
 * the instrument's SaveCalibrationData and then clears the flag.
 */
using System;
using Brivabex.Models.Instruments;
using Brivabex.Models.Instruments.E7650;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Brivabex.Modules.E7650Calibration.ViewModels
{
    public class UniCal7650ViewModel : BelradorViewModelBase, ITemperatureZones7650, ITemperatureZones16, ITemperatureZones17
    {
        #region Fields

        /// <summary>
        /// Set once from the instrument passed to the internal constructor. Every zone property and
        /// command goes through it, so a null instrument or a null Instrument7650 fails when it is
        /// first used.
        /// </summary>
        private InstrumentE7650 _Instrument7650;
        /// <summary>
        /// True once a gain or zero event arrives after construction, and false again after a
        /// successful save.
        /// </summary>
        private bool _RequireSave;

        #endregion // Fields

        #region Constructors

        public UniCal7650ViewModel()
        {
            // This constructor leaves the instrument null, so reading any zone property on such an
            // instance throws.
            if (IsDesignTime) { }
        }

        internal UniCal7650ViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator)
        {
            _Instrument7650 = instrument.Instrument7650;

            // Subscriptions are made before the setpoints load, and RequireSave is cleared only
            // after the loads.
            SubscribeToEvents();
            // Both commands report that they can always execute, so the view never disables them
            // because of RequireSave.
            ApplyUnicardCalibrationCommand = new BelradorCommand(ApplyUnicardCalibrationExecute, ApplyUnicardCalibrationCanExecute);
            SaveUnicardCalibrationCommand = new BelradorCommand(SaveUnicardCalibrationExecute, SaveUnicardCalibrationCanExecute);
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Gripper).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Gripper).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLine).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLine).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Oven).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Oven).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux1).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux1).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux2).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux2).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Loop).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Loop).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Junction).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Junction).Zero.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLineTo7200).Gain.LoadSetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLineTo7200).Zero.LoadSetpoint();
            // Writing the field directly clears any flag raised while the setpoints loaded.
            // Because the property setter is bypassed, no SetProperty call is made for this reset.
            // Each zone must implement ICalibrationItems, or the casts above throw
            // InvalidCastException.
            _RequireSave = false;
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets the apply unicard calibration command.
        /// </summary>
        public BelradorCommand ApplyUnicardCalibrationCommand { get; private set; }

        /// <summary>
        /// Gets AUX1 value.
        /// </summary>
        public ITemperatureZone<double> Aux1
        {
            // Each getter returns the zone object held by the instrument at the time of the read,
            // so bindings work on the instrument's own zones.
            get { return _Instrument7650.TemperatureZones.Aux1; }
        }

        /// <summary>
        /// Gets AUX2 value.
        /// </summary>
        public ITemperatureZone<double> Aux2
        {
            get { return _Instrument7650.TemperatureZones.Aux2; }
        }


        /// <summary>
        /// Gets Gripper value.
        /// </summary>
        public ITemperatureZone<double> Gripper
        {
            get { return _Instrument7650.TemperatureZones.Gripper; }
        }

        /// <summary>
        /// Gets Junction value.
        /// </summary>
        public ITemperatureZone<double> Junction
        {
            get { return _Instrument7650.TemperatureZones.Junction; }
        }

        /// <summary>
        /// Gets Loop value.
        /// </summary>
        public ITemperatureZone<double> Loop
        {
            get { return _Instrument7650.TemperatureZones.Loop; }
        }

        /// <summary>
        /// Gets Oven value.
        /// </summary>
        public ITemperatureZone<double> Oven
        {
            get { return _Instrument7650.TemperatureZones.Oven; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [require save].
        /// </summary>
        public bool RequireSave
        {
            get { return _RequireSave; }
            // The setter is private, so only the event callbacks, the save command and the
            // constructor change this value.
            private set { SetProperty(ref _RequireSave, value); }
        }
        /// <summary>
        /// Gets the save unicard calibration command.
        /// </summary>
        public BelradorCommand SaveUnicardCalibrationCommand { get; private set; }

        /// <summary>
        /// Gets Transfer Line value.
        /// </summary>
        public ITemperatureZone<double> TransferLine
        {
            get { return _Instrument7650.TemperatureZones.TransferLine; }
        }

        /// <summary>
        /// Gets the Transfer Line To 7200 value.
        /// </summary>
        public ITemperatureZone<double> TransferLineTo7200
        {
            get { return _Instrument7650.TemperatureZones.TransferLineTo7200; }
        }

        #endregion //Properties

        #region Methods
        
        /// <summary>
        /// Applying runs unconditionally. It calls ApplySetpoint on gain and then zero, zone by
        /// zone, in the same order as the constructor loads them.
        /// </summary>
        private static bool ApplyUnicardCalibrationCanExecute(object arg) => true;

        /// <summary>
        /// Applies the unicard calibration execute.
        /// </summary>
        /// <param name="arg">The argument.</param>
        private void ApplyUnicardCalibrationExecute(object arg)
        {
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Gripper).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Gripper).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLine).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLine).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Oven).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Oven).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux1).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux1).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux2).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Aux2).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Loop).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Loop).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Junction).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.Junction).Zero.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLineTo7200).Gain.ApplySetpoint();
            ((ICalibrationItems)_Instrument7650.TemperatureZones.TransferLineTo7200).Zero.ApplySetpoint();
        }

        /// <summary>
        /// Called when [gain changed call back].
        /// </summary>
        /// <param name="e">The <see cref="GainEventArgs"/> instance containing the event data.</param>
        private void OnGainChangedCallBack(GainEventArgs e)
        {
            // Any gain event sets the flag, whichever zone or card it concerns, because the
            // argument is not inspected.
            RequireSave = true;
        }

        /// <summary>
        /// Determines whether the save command can execute.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>
        ///   Always <c>true</c>.
        /// </returns>
        private static bool SaveUnicardCalibrationCanExecute(object arg) => true;

        /// <summary>
        /// Called when [zero changed call back].
        /// </summary>
        /// <param name="e">The <see cref="ZeroEventArgs"/> instance containing the event data.</param>
        private void OnZeroChangedCallBack(ZeroEventArgs e)
        {
            // Zero events are treated the same as gain events: any of them means unsaved changes.
            RequireSave = true;
        }

        /// <summary>
        /// Saves the unicard calibration.
        /// </summary>
        /// <param name="arg">The argument.</param>
        private void SaveUnicardCalibrationExecute(object arg)
        {
            _Instrument7650.SaveCalibrationData();
            // If SaveCalibrationData throws, this line is skipped and RequireSave stays true.
            RequireSave = false;
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        private void SubscribeToEvents()
        {
            // Without an aggregator nothing is subscribed, so RequireSave can change only through
            // the save command.
            if (EventAggregator == null) return;

            // Subscription uses Prism's default Subscribe overload with only the callback.
            EventAggregator.GetEvent<GainEvent>().Subscribe(OnGainChangedCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Subscribe(OnZeroChangedCallBack);
        }
        #endregion // Methods
    }
}
