/*
 * Publishes a board's GC-start output as a bool with its board number. propertyName comes from
 * CallerMemberName unless given, and sender may be left null.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The GC-start output of a board.
    /// </summary>
    public class GCOutEvent : PubSubEvent<GCOutEventArgs> { }

    public class GCOutEventArgs : ComponentEventArgs<bool>
    {
        public GCOutEventArgs() { }

        public GCOutEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
