/*
 * Carries a voltage sensor's calibrated reading as a double in a Prism pub-sub event, whose
 * arguments are ComponentEventArgs<double> with forwarding constructors only.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The calibrated reading of a voltage sensor.
    /// </summary>
    public class VoltageSensorEvent : PubSubEvent<VoltageSensorEventArgs> { }

    public class VoltageSensorEventArgs : ComponentEventArgs<double>
    {
        public VoltageSensorEventArgs() { }

        public VoltageSensorEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
