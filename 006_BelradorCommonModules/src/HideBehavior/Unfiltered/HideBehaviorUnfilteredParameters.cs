/*
 * Settings for a monitor whose events are matched by id name alone; CreateSubscriber, called by
 * HideBehaviorMonitor once it has an event aggregator, yields an unfiltered subscriber listening
 * for that id name.
 */
using Belrador.Common.Modules.HideBehavior.Base;
using Prism.Events;
using System.Collections.Generic;

namespace Belrador.Common.Modules.HideBehavior.Unfiltered
{
    public class HideBehaviorUnfilteredParameters<TId> : HideBehaviorParametersBase<TId>, IHideBehaviorParameters<TId>
    {
        public HideBehaviorUnfilteredParameters(IEnumerable<TId> ids, IdMatchBehavior idMatchBehavior, string idName) :
            base(HideBehaviorType.Unfiltered, ids, idMatchBehavior, idName)
        {
        }

        public HideBehaviorUnfilteredParameters(TId id, IdMatchBehavior idMatchBehavior, string idName) :
            base(HideBehaviorType.Unfiltered, id, idMatchBehavior, idName)
        {
        }

        public override IHideBehaviorSubscriber<TId> CreateSubscriber(IEventAggregator eventAggregator)
        {
            return IHideBehaviorSubscriberFactory.CreateUnfiltered<TId>(eventAggregator, this);
        }
    }
}
