/*
 * Prism pub-sub event type for hide messages keyed only by id name.
 */
using Prism.Events;

namespace Belrador.Common.Modules.HideBehavior.Unfiltered
{
    public sealed class HideBehaviorUnfilteredEvent<TValue> : PubSubEvent<HideBehaviorUnfilteredEventArgs<TValue>>
    {
    }
}
