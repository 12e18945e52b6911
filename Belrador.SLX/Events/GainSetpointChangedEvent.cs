/*
 * Kept separate from GainEvent so that a pending int gain can be published apart from the applied
 * one. Both carry the board number and default propertyName to the caller.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The pending gain calibration of a component, applied later.
    /// </summary>
    public class GainSetpointChangedEvent : PubSubEvent<GainSetpointChangedEventArgs> { }

    public class GainSetpointChangedEventArgs : ComponentEventArgs<int>
    {
        public GainSetpointChangedEventArgs() { }

        public GainSetpointChangedEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
