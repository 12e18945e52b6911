/*
 * Prism pub-sub event that carries status text changes between publishers and subscribers through
 * an IEventAggregator.
 */
namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    using Prism.Events;

    public class StatusChangedEvent : PubSubEvent<StatusChangedEventArgs>
    {
    }
}
