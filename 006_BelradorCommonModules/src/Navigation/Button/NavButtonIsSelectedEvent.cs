/*
 * Prism pub-sub event carrying a button's selection state together with its id.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using Prism.Events;

    public sealed class NavButtonIsSelectedEvent : PubSubEvent<NavButtonIsSelectedEventArgs>
    {
    }
}
