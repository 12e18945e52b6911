/*
 * Declares X, Y and Z moving events for Prism's event aggregator, each publishing a bool through
 * the shared IsMovingEventArgs.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class IsXMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsYMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsZMovingEvent : PubSubEvent<IsMovingEventArgs>
    {
    }

    public class IsMovingEventArgs : GenericChangedEventArgs<bool>
    {
        /// <summary>
        /// Leaving propertyName out lets CallerMemberName fill in the calling member.
        /// </summary>
        public IsMovingEventArgs(bool value, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }
}
