/*
 * Carries the integer position sent to a multi-position valve as a Prism pub-sub event, with
 * arguments built on ComponentEventArgs<int>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The position sent to a multi-position valve.
    /// </summary>
    public class MultiPositionValveEvent : PubSubEvent<MultiPositionValveEventArgs> { }

    public class MultiPositionValveEventArgs : ComponentEventArgs<int>
    {
        public MultiPositionValveEventArgs() { }

        /// <summary>
        /// When propertyName is left out, the compiler passes the calling member's name, so a
        /// publisher inside a property setter need not spell it.
        /// </summary>
        public MultiPositionValveEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
