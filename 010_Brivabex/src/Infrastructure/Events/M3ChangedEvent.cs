/*
 * Declares a Prism pub-sub event whose args carry a double value, a property name and a sender to
 * the generic base args.
 */
using System;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Brivabex.Infrastructure.Events
{
    // Notification Delegate,   publish notification to channel
    public class M3ChangedEvent : PubSubEvent<M3ChangedEventArgs>
    {
    }

    public class M3ChangedEventArgs : GenericChangedEventArgs<double>
    {
        public M3ChangedEventArgs() { }
        /// <summary>
        /// propertyName defaults to the caller's member name.
        /// </summary>
        public M3ChangedEventArgs(double value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }
    }

}
