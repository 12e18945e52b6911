namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    using Prism.Events;

    /// <summary>
    /// This interface is general and if it needs to change to accommodate for a certain type of LeftNavBarItemBase
    /// we need to change it.
    /// </summary>
    public interface ILeftNavBarItemFactory
    {
        /// <summary>
        /// The aggregator is passed per call, so items can be built against different event
        /// streams.
        /// </summary>
        LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator);
    }
}
