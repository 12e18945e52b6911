using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The setpoint a zone shows in place of its real one while the alias is enabled.
    /// </summary>
    public class SetpointAliasEvent : PubSubEvent<SetpointAliasEventArgs> { }

    public class SetpointAliasEventArgs : ComponentEventArgs<double>
    {
        public SetpointAliasEventArgs() { }

        public SetpointAliasEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
