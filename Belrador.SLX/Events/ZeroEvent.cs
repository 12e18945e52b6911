/*
 * Publishes a component's zero calibration as an integer; ZeroEventArgs differs from
 * ZeroSetpointChangedEventArgs only in the event type it belongs to, and both forward to
 * ComponentEventArgs<int>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The zero calibration of a component.
    /// </summary>
    public class ZeroEvent : PubSubEvent<ZeroEventArgs> { }

    public class ZeroEventArgs : ComponentEventArgs<int>
    {
        public ZeroEventArgs() { }

        public ZeroEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
