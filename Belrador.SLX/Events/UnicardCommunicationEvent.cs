/*
 * Signals through a bool Prism event whether a board is communicating, with
 * ComponentEventArgs<bool> holding the state and the board number.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether a board is communicating.
    /// </summary>
    public class UnicardCommunicationEvent : PubSubEvent<UnicardCommunicationEventArgs> { }

    public class UnicardCommunicationEventArgs : ComponentEventArgs<bool>
    {
        public UnicardCommunicationEventArgs() { }

        /// <summary>
        /// When propertyName is left out, the compiler fills in the calling member's name; sender
        /// stays null unless a value is given.
        /// </summary>
        public UnicardCommunicationEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
