/*
 * Carries a per-board bool through ComponentEventArgs<bool> and pairs it with a Prism event.
 * Subscribers get the board number with the value, and propertyName defaults to the calling
 * member.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether the board's last read brought a frame.
    /// </summary>
    public class DataReceivedEvent : PubSubEvent<DataReceivedEventArgs> { }

    public class DataReceivedEventArgs : ComponentEventArgs<bool>
    {
        public DataReceivedEventArgs() { }

        public DataReceivedEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
