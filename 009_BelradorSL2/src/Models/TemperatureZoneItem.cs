/*
 * Presents one temperature zone to bindings. It carries the measured Value from the calibration
 * base, a setpoint, an optional setpoint alias, heater power and a safety flag, all with internal
 * setters and change notifications. AdjustedValue pulls the measured value toward the active
 * setpoint by up to the variance, and Status formats it together with the displayed setpoint. The
 * item listens to its own PropertyChanged, so changes to Value or to the setpoint properties also
 * notify AdjustedValue and Status. Dispose removes that subscription.
 */
using Belrador.SL2.Interfaces;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    public class TemperatureZoneItem : BindableCalibrationItem<double>, ITemperatureZone<double>, IDisposable
    {
        #region Fields
        /// <summary>
        /// The tolerance band for AdjustedValue; it is fixed at construction and is 1.0 by default.
        /// </summary>
        private readonly double _PlusOrMinusVariance;

        private byte _HeaterMax;
        private Boolean _IsSafetyTripped;
        private double _Setpoint;
        private double _SetpointAlias;
        private bool _IsSetpointAliasEnabled;
        private byte _HeaterPower;

        private Boolean _Disposed;
        #endregion

        #region Constructor
        public TemperatureZoneItem(IEventAggregator eventAggregator, string name, double plusOrMinusVariance = 1.0) : base(eventAggregator, name)
        {
            _PlusOrMinusVariance = plusOrMinusVariance;
            SubscribeToEvents();
        }
        #endregion

        #region Public Properties

        public byte HeaterMax
        {
            get
            {
                return _HeaterMax;
            }
            internal set
            {
                SetProperty(ref _HeaterMax, value, nameof(HeaterMax));
            }
        }

        public byte HeaterPower
        {
            get
            {
                return _HeaterPower;
            }
            internal set
            {
                SetProperty(ref _HeaterPower, value, nameof(HeaterPower));
                // HeaterPowerPercent is notified after every set, whether or not the value
                // changed.
                RaisePropertyChanged(nameof(HeaterPowerPercent));
            }

        }

        public Boolean IsSafetyTripped
        {
            get
            {
                return _IsSafetyTripped;
            }
            internal set
            {
                SetProperty(ref _IsSafetyTripped, value, nameof(IsSafetyTripped));
            }
        }

        public double Setpoint
        {
            get
            {
                return _Setpoint;
            }
            internal set
            {
                if (SetProperty(ref _Setpoint, value, nameof(Setpoint)))
                    RaisePropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// Shows AdjustedValue and the setpoint as whole numbers in the current culture. The alias
        /// replaces the setpoint when enabled. Example: Value 98.4, Setpoint 100 and variance 1
        /// give AdjustedValue 99.4 and the text "99 (100)".
        /// </summary>
        public String Status
        {
            get 
            {
                double actualSetpoint = Setpoint;
                var setpointDisplayValue = Setpoint.ToString("N0");

                if (IsSetpointAliasEnabled)
                {
                    setpointDisplayValue = SetpointAlias.ToString("N0");
                }

                //Treat -220 scenario as "OFF"
                if (actualSetpoint == -220)
                    setpointDisplayValue = "OFF";


                return $"{AdjustedValue.ToString("N0")} ({setpointDisplayValue})";
            }
        }

        public double AdjustedValue => GetClampedValue();

        public bool IsSetpointAliasEnabled
        {
            get { return _IsSetpointAliasEnabled; }
            internal set
            {
                if (SetProperty(ref _IsSetpointAliasEnabled, value, nameof(IsSetpointAliasEnabled)))
                    RaisePropertyChanged(nameof(Status));
            }
        }

        public double SetpointAlias
        {
            get { return _SetpointAlias; }
            internal set
            {
                if (SetProperty(ref _SetpointAlias, value, nameof(SetpointAlias)))
                    RaisePropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// The fraction of full power from 0 to 1, rounded to two places: 128 gives 0.5 and 255
        /// gives 1.
        /// </summary>
        public double HeaterPowerPercent => Math.Round(HeaterPower / 255.0, 2);

        /// <summary>
        /// The item only mirrors a zone's events; the zone is controlled through its board.
        /// </summary>
        ITemperatureZoneController<double> ITemperatureZone<double>.Controller => throw new NotSupportedException();
        #endregion

        #region SubscribeToEvents
        private void SubscribeToEvents()
        {
            PropertyChanged += TemperatureZoneItem_PropertyChanged;
        }

        /// <summary>
        /// Value changes notify both Status and AdjustedValue. Setpoint, alias and alias-enable
        /// changes notify only AdjustedValue here, because their setters already notify Status.
        /// </summary>
        private void TemperatureZoneItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
            {
                RaisePropertyChanged(nameof(Status));
                RaisePropertyChanged(nameof(AdjustedValue));
            }
            else if (e.PropertyName == nameof(Setpoint) || e.PropertyName == nameof(SetpointAlias) || e.PropertyName == nameof(IsSetpointAliasEnabled))
                RaisePropertyChanged(nameof(AdjustedValue));
        }
        #endregion

        #region UnsubscribeFromEvents
        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= TemperatureZoneItem_PropertyChanged;
        }
        #endregion

        #region GetClampedValue
        /// <summary>
        /// The alias replaces Setpoint when it is enabled. Inside the band the setpoint itself is
        /// returned; outside it, the value moves toward the setpoint by exactly the variance. With
        /// setpoint 200 and variance 1: 200.7 gives 200, 205 gives 204 and 190 gives 191. With
        /// variance 0, only an exact match snaps to the setpoint.
        /// </summary>
        private double GetClampedValue()
        {
            var setpoint = Setpoint;

            if (IsSetpointAliasEnabled)
                setpoint = SetpointAlias;

            var delta = Math.Abs(setpoint - Value);

            if (delta <= _PlusOrMinusVariance)
                return setpoint;
            else if (Value > setpoint)
                return Value - _PlusOrMinusVariance;
            else
                return Value + _PlusOrMinusVariance;
        }
        #endregion

        #region Destructor
        ~TemperatureZoneItem()
        {
            Dispose(false);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls do nothing. Only the disposing path removes the handler; the finalizer
        /// path just marks the item disposed.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (_Disposed) return;

            if(disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }
        #endregion
    }
 }
