namespace Belrador.Common.Modules.HideBehavior
{
    using System.Collections.Generic;
    using Prism.Events;

    /// <summary>
    /// Describes which ids to watch, under which event name, and whether a match shows or hides the
    /// item.
    /// </summary>
    public interface IHideBehaviorParameters<TId>
    {
        /// <summary>
        /// Says whether an id match shows the item or hides it.
        /// </summary>
        IdMatchBehavior IdMatchBehavior { get; }

        /// <summary>
        /// Specifies the event name that will be used for checking whether to hide or show
        /// </summary>
        string IdName { get; }

        /// <summary>
        /// Gets the list of ids for which to conditionally show or hide.
        /// </summary>
        IEnumerable<TId> Ids { get; }

        /// <summary>
        /// Unfiltered compares against Ids, while Filtered uses a filter delegate.
        /// </summary>
        HideBehaviorType HideBehaviorType { get; }

        // Passing the IEventAggregator here may seem weird, but the intent here is to allow multiple different EventAggregators, because
        //  we don't want Test Mode to update ApplicationStatus, but do want it to update BatchProgress.
        IHideBehaviorSubscriber<TId> CreateSubscriber(IEventAggregator eventAggregator);
    }
}
