/*
 * Announces a component's pending zero calibration, an integer applied later, as a Prism pub-sub
 * event separate from ZeroEvent, so subscribers can tell the pending value from the applied one.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The pending zero calibration of a component, applied later.
    /// </summary>
    public class ZeroSetpointChangedEvent : PubSubEvent<ZeroSetpointChangedEventArgs> { }

    public class ZeroSetpointChangedEventArgs : ComponentEventArgs<int>
    {
        public ZeroSetpointChangedEventArgs() { }

        public ZeroSetpointChangedEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
