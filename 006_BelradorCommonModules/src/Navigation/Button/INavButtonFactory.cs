/*
 * Builds an INavButton whose IsSelected follows the NavButtonIsSelectedEvent values published for
 * the given uniqueId, without exposing the internal NavButtonSubscriber type.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using System;
    using Prism.Events;

    public static class INavButtonFactory
    {
        public static INavButton Create(
            IEventAggregator eventAggregator,
            Guid uniqueId)
        {
            return new NavButtonSubscriber(
                                           eventAggregator,
                                           uniqueId);
        }
    }
}
