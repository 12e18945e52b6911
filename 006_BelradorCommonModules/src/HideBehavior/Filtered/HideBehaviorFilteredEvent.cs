/*
 * Prism pub-sub event type for filtered hide messages, carrying a value and a filter.
 */
using Prism.Events;

namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    public sealed class HideBehaviorFilteredEvent<TValue, TFilter> : PubSubEvent<HideBehaviorFilteredEventArgs<TValue, TFilter>>
    {
    }
}
