/*
 * Carries a zone thermocouple's averaged temperature as a double; ThermoCoupleEventArgs forwards
 * the value, board number, caller-supplied property name and optional sender to
 * ComponentEventArgs<double>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The averaged temperature read by a zone's thermocouple.
    /// </summary>
    public class ThermoCoupleEvent : PubSubEvent<ThermoCoupleEventArgs> { }

    public class ThermoCoupleEventArgs : ComponentEventArgs<double>
    {
        public ThermoCoupleEventArgs() { }

        public ThermoCoupleEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
