/*
 * Holds an applied gain, which starts at 1200, and a separate pending setpoint kept in its own
 * Setpoint component. Setting Setpoint raises property and GainSetpointChangedEvent notifications
 * only when the stored value changes. ApplySetpoint copies the pending value into Value, and
 * LoadSetpoint copies Value back into the pending setpoint.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models {
    internal class GainSetpoint : ComponentValue<GainSetpointChangedEvent, GainSetpointChangedEventArgs, int>, IComponentSetValue<int>, ICalibrationItem<int> {

        public GainSetpoint(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) {
            SetValue(1200);
            _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
            SetCanPublishEvents(true);
        }

        readonly Setpoint _Setpoint;

        public int Setpoint {
            get { return _Setpoint.Value; }
            set {
                bool changed = _Setpoint.SetValue(value);
                if (changed) {
                    RaisePropertyChanged();
                    RaiseEvent(new GainSetpointChangedEventArgs(value, BoardNumber, Name, Key));
                }
            }
        }

        public void ApplySetpoint() {
            SetValue(_Setpoint.Value);
        }

        public void LoadSetpoint() {
            // Goes through the Setpoint setter, so a change raises the same notifications.
            Setpoint = this.Value;
        }
    }
}
