/*
 * Publishes a board's GC-ready state as a bool with its board number. propertyName comes from
 * CallerMemberName unless given, and sender may be left null.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The GC-ready input of a board.
    /// </summary>
    public class GCInEvent : PubSubEvent<GCInEventArgs> { }

    public class GCInEventArgs : ComponentEventArgs<bool>
    {
        public GCInEventArgs() { }

        public GCInEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
