/*
 * Declares a Prism pub-sub event whose args carry a MethodTypes value, so subscribers get the enum
 * without casting, plus a property name and a sender.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.MVVM.Events;
using Prism.Events;
using System;
using System.Runtime.CompilerServices;

namespace Brivabex.Infrastructure.Events
{
    // Notification Delegate,   publish notification to channel
    public class MethodTypeChangedEvent : PubSubEvent<MethodTypeChangedEventArgs>
    {
    }

    public class MethodTypeChangedEventArgs : GenericChangedEventArgs<MethodTypes>
    {
        public MethodTypeChangedEventArgs() { }
        /// <summary>
        /// An omitted propertyName becomes the caller's member name.
        /// </summary>
        public MethodTypeChangedEventArgs(MethodTypes value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }

    }
}
