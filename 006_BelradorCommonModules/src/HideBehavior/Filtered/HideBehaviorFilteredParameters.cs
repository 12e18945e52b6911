/*
 * Holds the settings for a monitor whose events are keyed by both an id name and a filter value,
 * and turns them into the matching filtered subscriber.
 */
using Belrador.Common.Modules.HideBehavior.Base;
using System.Collections.Generic;

namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    public sealed class HideBehaviorFilteredParameters<TId, TFilter> : HideBehaviorParametersBase<TId>, IHideBehaviorFilteredParameters<TId, TFilter>
    {
        public HideBehaviorFilteredParameters(IEnumerable<TId> ids, IdMatchBehavior idMatchBehavior, 
                string idName, TFilter idFilter) :
            base(HideBehaviorType.Filtered, ids, idMatchBehavior, idName)
        {
            IdFilter = idFilter;
        }

        public HideBehaviorFilteredParameters(TId id, IdMatchBehavior idMatchBehavior,
                string idName, TFilter idFilter) :
            base(HideBehaviorType.Filtered, id, idMatchBehavior, idName)
        {
            IdFilter = idFilter;
        }

        public TFilter IdFilter { get; private set; }

        /// <summary>
        /// HideBehaviorMonitor calls this when it gets an event aggregator; the filter given here
        /// is what incoming events must equal.
        /// </summary>
        public override IHideBehaviorSubscriber<TId> CreateSubscriber(Prism.Events.IEventAggregator eventAggregator)
        {
            return IHideBehaviorSubscriberFactory.CreateFiltered<TId, TFilter>(eventAggregator, this);
        }
    }
}
