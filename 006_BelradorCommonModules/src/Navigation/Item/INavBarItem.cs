namespace Belrador.Common.Modules.Navigation.Item
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Base for every nav bar item: it can be shown or hidden and is disposable, so any hide
    /// monitors can be released.
    /// </summary>
    public interface INavBarItem : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Driven by the item's hide behavior.
        /// </summary>
        bool IsVisible { get; }
        
        /// <summary>
        /// Relates back to the NavBarItemParameters so it can be used to identify uniqueness in a collection (i.e. ObservableCollection) of items.
        /// </summary>
        Guid UniqueId { get; }
    }
}
