/*
 * Keeps two integers for the zero-pressure count: the applied Value of this component, and a
 * staged value held in a separate Setpoint component built with the same board, key and name.
 * LoadSetpoint copies the applied value into the staged one and ApplySetpoint copies it back.
 * Edits made through Setpoint therefore take effect only when ApplySetpoint runs.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    ///  Zero is SmartOne application config setting that specifies the ZA6 counts for zero-pressure (~precisely ambient atmosphere)
    ///  ZA6 value for zero-pressure is adjustable to maintain +- 0.1 psi accuracy
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal class ZeroSetpoint : ComponentValue<ZeroSetpointChangedEvent, ZeroSetpointChangedEventArgs, int>, ICalibrationItem<int>
    {
        private readonly Setpoint _Setpoint;
        
        #region Constructor
        public ZeroSetpoint(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
            // The applied value is set to 180 before publishing is switched on; the staged
            // Setpoint is given no value here.
            SetValue(180);

            _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);

            SetCanPublishEvents(true);
        }
        #endregion
        
        #region Public Properties
        public int Setpoint
        {
            get
            {
                return _Setpoint.Value;
            }
            set
            {
                // PropertyChanged is raised only when the staged component's SetValue returns
                // true.
                if(_Setpoint.SetValue(value))
                RaisePropertyChanged(nameof(Setpoint));
            }
        }
        #endregion        

        #region Public Functionality
        public void ApplySetpoint()
        {
            SetValue(_Setpoint.Value);
        }

        public void LoadSetpoint()
        {
            Setpoint = Value;
        }
        #endregion
    }
}
