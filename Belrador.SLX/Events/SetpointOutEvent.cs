/*
 * Publishes a calibration item's pending integer setpoint through a Prism pub-sub event, whose
 * arguments forward every constructor parameter unchanged to ComponentEventArgs<int>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The pending setpoint of a calibration item.
    /// </summary>
    public class SetpointOutEvent : PubSubEvent<SetpointOutEventArgs> { }

    public class SetpointOutEventArgs : ComponentEventArgs<int>
    {
        public SetpointOutEventArgs() { }

        public SetpointOutEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
