/*
 * Payload of the filtered hide event: a value, the filter it is tagged with, and the id name
 * passed as the property name.
 */
using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    public class HideBehaviorFilteredEventArgs<TValue, TFilter>: GenericChangedEventArgs<TValue, TFilter>
    {
        public HideBehaviorFilteredEventArgs(){}

        public HideBehaviorFilteredEventArgs(TValue value, TFilter filter, string propertyName = null, 
            object sender = null): base(value, filter, propertyName, sender){}
    }
}
