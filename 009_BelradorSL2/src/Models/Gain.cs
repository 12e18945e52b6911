namespace Belrador.SL2.Models
{
    using Belrador.SL2.Handlers;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.SLX.Events;
    using Belrador.Logging;
    using Prism.Events;

    /// <summary>
    /// Creates a value for the measured gain and associated setpoint
    /// Includes functions to set and load setpoints
    /// </summary>
    internal class Gain : ComponentValue<GainEvent, GainEventArgs, int>,
                                                        IComponentSetValue<int>,
                                                        IComponentValue<int>,
                                                        IComponentBase,
                                                        ICalibrationItem<int>
    {
        private readonly Setpoint _Setpoint;
        public Gain(IEventAggregator eventAggregator,
                            byte boardNumber,
                            string key,
                            string name)
            : base(eventAggregator,
                        boardNumber,
                        key,
                        name)
        {
            // The starting value is set before the setpoint exists and before events are enabled.
            // Because of that, the 1200 default is never published.
            SetValue(1200);

            _Setpoint = new Setpoint(eventAggregator,
                                                    boardNumber,
                                                    key,
                                                    name);

            // Publishing is enabled only once construction is complete.
            SetCanPublishEvents(true);
        }
        /// <summary>
        /// Desired setpoint response
        /// Only physical logical value available
        /// </summary>
        public int Setpoint
        {
            get { return _Setpoint.Value; }
            // PropertyChanged is raised only when the setpoint reports that its value actually
            // changed, so writing the same value again stays silent.
            set { if (_Setpoint.SetValue(value)) RaisePropertyChanged(nameof(Setpoint)); }
        }

        /// <summary>
        /// Apply desired setpoint to device
        /// </summary>
        public void ApplySetpoint() => SetValue(_Setpoint.Value);
        /// <summary>
        /// Load desiered setpoint with the current value
        /// </summary>
        public void LoadSetpoint() => Setpoint = Value; 
    }
}
