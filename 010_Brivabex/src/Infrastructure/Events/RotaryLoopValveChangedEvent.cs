/*
 * Declares a Prism pub-sub event announcing a new LoopValvePositions value, with the property name
 * and sender passed to the generic base args.
 */
using Belrador.MVVM.Events;
using Brivabex.Infrastructure.Enums;
using Prism.Events;
using System;
using System.Runtime.CompilerServices;

namespace Brivabex.Infrastructure.Events
{
    // Notification Delegate,   publish notification to channel
    public class RotaryLoopValveChangedEvent : PubSubEvent<RotaryLoopValveChangedEventArgs>
    {
    }

    public class RotaryLoopValveChangedEventArgs : GenericChangedEventArgs<LoopValvePositions>
    {
        public RotaryLoopValveChangedEventArgs() { }
        /// <summary>
        /// When called from a property setter without a name, propertyName becomes that property's
        /// name.
        /// </summary>
        public RotaryLoopValveChangedEventArgs(LoopValvePositions value, [CallerMemberName] string propertyName = null, Object sender = null)
           : base(value, propertyName, sender) { }

    }
}
