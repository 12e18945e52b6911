/*
 * Payload of the unfiltered hide event: a value plus the id name, carried in the property name,
 * which subscribers use to pick events.
 */
using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.HideBehavior.Unfiltered
{
    public class HideBehaviorUnfilteredEventArgs<TValue> : GenericChangedEventArgs<TValue>
    {
        public HideBehaviorUnfilteredEventArgs(){}

        public HideBehaviorUnfilteredEventArgs(TValue value, string propertyName = null, object sender = null): 
                base(value, propertyName, sender){}
    }
}
