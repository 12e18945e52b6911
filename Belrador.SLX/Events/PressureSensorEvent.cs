/*
 * Carries a pressure sensor's calibrated reading as a double in a Prism pub-sub event; the
 * arguments add nothing to ComponentEventArgs<double> beyond two constructors that forward to it.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The calibrated reading of a pressure sensor.
    /// </summary>
    public class PressureSensorEvent : PubSubEvent<PressureSensorEventArgs> { }

    public class PressureSensorEventArgs : ComponentEventArgs<double>
    {
        public PressureSensorEventArgs() { }

        public PressureSensorEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
