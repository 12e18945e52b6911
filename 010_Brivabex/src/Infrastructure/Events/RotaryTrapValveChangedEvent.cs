/*
 * Declares a Prism pub-sub event announcing a new TrapValvePositions value, with the property name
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
    public class RotaryTrapValveChangedEvent : PubSubEvent<RotaryTrapValveChangedEventArgs>
    {
    }

    public class RotaryTrapValveChangedEventArgs : GenericChangedEventArgs<TrapValvePositions>
    {
        public RotaryTrapValveChangedEventArgs() { }
        /// <summary>
        /// When called from a property setter without a name, propertyName becomes that property's
        /// name.
        /// </summary>
        public RotaryTrapValveChangedEventArgs(TrapValvePositions value, [CallerMemberName] string propertyName = null, Object sender = null)
           : base(value, propertyName, sender) { }
    }
}
