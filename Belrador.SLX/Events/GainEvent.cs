/*
 * Publishes a component's gain calibration as an int with its board number; when omitted,
 * propertyName is filled from the calling member.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The gain calibration of a component.
    /// </summary>
    public class GainEvent : PubSubEvent<GainEventArgs> { }

    public class GainEventArgs : ComponentEventArgs<int>
    {
        public GainEventArgs() { }

        public GainEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
