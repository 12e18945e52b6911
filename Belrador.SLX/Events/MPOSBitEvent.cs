/*
 * Publishes one bit of a multi-position valve as a bool payload tagged with its board number; the
 * argument constructors pass everything unchanged to ComponentEventArgs<bool>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// A multi-position valve bit of a board.
    /// </summary>
    public class MPOSBitEvent : PubSubEvent<MPOSBitEventArgs> { }

    public class MPOSBitEventArgs : ComponentEventArgs<bool>
    {
        public MPOSBitEventArgs() { }

        public MPOSBitEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
