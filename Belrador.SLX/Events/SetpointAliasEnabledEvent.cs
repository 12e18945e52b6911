/*
 * Tells subscribers, through a bool Prism event, whether a zone shows its setpoint alias; the
 * arguments only forward the value, board number, caller name and sender to
 * ComponentEventArgs<bool>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether a zone shows its setpoint alias.
    /// </summary>
    public class SetpointAliasEnabledEvent : PubSubEvent<SetpointAliasEnabledEventArgs> { }

    public class SetpointAliasEnabledEventArgs : ComponentEventArgs<bool>
    {
        public SetpointAliasEnabledEventArgs() { }

        public SetpointAliasEnabledEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
