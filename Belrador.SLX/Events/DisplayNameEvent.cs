/*
 * Carries a component's display name as a string, with its board number, through
 * ComponentEventArgs<string>; propertyName defaults to the calling member.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The name a component is shown under.
    /// </summary>
    public class DisplayNameEvent : PubSubEvent<DisplayNameEventArgs> { }

    public class DisplayNameEventArgs : ComponentEventArgs<string>
    {
        public DisplayNameEventArgs() { }

        public DisplayNameEventArgs(string value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
