namespace Belrador.Common.Modules.Method.ViewItem
{
    using System.ComponentModel;
    using Belrador.Common.Modules.Navigation.Button;

    /// <summary>
    /// A single view of a method, tied to a nav button that selects it.
    /// </summary>
    public interface IMethodViewItem : IMethodViewItemParameters, INotifyPropertyChanged
    {
        bool IsVisible { get; } // This is for hide behaviors (such as the plate viewer appears navigable when a run is in progress)
    
        /// <summary>
        /// Typed only as INotifyPropertyChanged, so any bindable view model can be used.
        /// </summary>
        INotifyPropertyChanged ViewModel { get; }

        /// <summary>
        /// Links this view to the button that navigates to it.
        /// </summary>
        void ConnectNavigation(INavButton navButton);
    }

    /// <summary>
    /// A method view that also names its method type and view type.
    /// </summary>
    public interface IMethodViewItem<TMethodType, TViewType> : IMethodViewItem, IMethodViewItemParameters<TMethodType, TViewType>
    {
    }
}
