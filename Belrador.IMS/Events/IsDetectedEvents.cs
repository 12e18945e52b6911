/*
 * Declares gripper, sample and up detection events for Prism's event aggregator, all carrying a
 * bool in one shared argument type.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class IsGripperDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsSampleDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsUpDetectedEvent : PubSubEvent<IsDetectedEventArgs>
    {
    }

    public class IsDetectedEventArgs : GenericChangedEventArgs<bool>
    {
        /// <summary>
        /// When propertyName is omitted, CallerMemberName supplies the calling member's name.
        /// </summary>
        public IsDetectedEventArgs(bool value, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }
}
