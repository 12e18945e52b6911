/*
 * Declares a Prism pub-sub event that carries a bool editing flag, the property name and the
 * sender through the generic base args.
 */
using System;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Brivabex.Infrastructure.Events
{
    // Notification Delegate,   publish notification to channel
    public class SequenceItemIsEditingChangedEvent : PubSubEvent<SequenceItemIsEditingChangedEventArgs>
    {
    }

    public class SequenceItemIsEditingChangedEventArgs : GenericChangedEventArgs<bool>
    {
        public SequenceItemIsEditingChangedEventArgs() { }
        /// <summary>
        /// propertyName defaults to the calling member's name.
        /// </summary>
        public SequenceItemIsEditingChangedEventArgs(bool value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }

    }
}
