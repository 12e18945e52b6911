/*
 * Publishes a zone heater's setpoint as a double with its board number; when omitted, propertyName
 * is filled from the calling member.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The setpoint of a zone's heater.
    /// </summary>
    public class HeaterEvent : PubSubEvent<HeaterEventArgs> { }

    public class HeaterEventArgs : ComponentEventArgs<double>
    {
        public HeaterEventArgs() { }

        public HeaterEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
