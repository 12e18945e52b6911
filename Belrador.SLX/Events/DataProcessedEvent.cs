/*
 * Publishes a per-board bool through ComponentEventArgs<bool> with the board number beside it.
 * Omitting propertyName lets CallerMemberName use the calling member's name.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether the board's last frame was processed.
    /// </summary>
    public class DataProcessedEvent : PubSubEvent<DataProcessedEventArgs> { }

    public class DataProcessedEventArgs : ComponentEventArgs<bool>
    {
        public DataProcessedEventArgs() { }

        public DataProcessedEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
