/*
 * Declares X, Y and Z position events for Prism's event aggregator; each publishes an int position
 * through the shared PositionChangedEventArgs.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.IMS.Events
{
    public class XPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>
    {
    }

    public class YPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>
    {
    }

    public class ZPositionChangedEvent : PubSubEvent<PositionChangedEventArgs>
    {
    }

    public class PositionChangedEventArgs : GenericChangedEventArgs<int>
    {
        /// <summary>
        /// propertyName defaults to the calling member through CallerMemberName, and sender may
        /// stay null.
        /// </summary>
        public PositionChangedEventArgs(int value, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }
}
