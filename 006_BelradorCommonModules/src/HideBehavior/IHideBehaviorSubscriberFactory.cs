/*
 * Builds the subscriber for a set of parameters; each parameters type's CreateSubscriber calls its
 * own method here, the filtered one adding IdFilter as the value events must carry.
 */
using Prism.Events;

namespace Belrador.Common.Modules.HideBehavior
{
    internal static class IHideBehaviorSubscriberFactory
    {
        internal static IHideBehaviorSubscriber<TValue> CreateFiltered<TValue, TFilter>(IEventAggregator eventAggregator,
            Filtered.IHideBehaviorFilteredParameters<TValue, TFilter> parameters)
        {
            return new Filtered.HideBehaviorFilteredSubscriber<TValue, TFilter>(eventAggregator, parameters.IdName,
                parameters.IdFilter);
        }

        internal static IHideBehaviorSubscriber<TValue> CreateUnfiltered<TValue>(IEventAggregator eventAggregator,
            IHideBehaviorParameters<TValue> parameters)
        {
            return new Unfiltered.HideBehaviorUnfilteredSubscriber<TValue>(eventAggregator, parameters.IdName);
        }
    }
}
