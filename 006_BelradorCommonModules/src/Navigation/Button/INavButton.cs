namespace Belrador.Common.Modules.Navigation.Button
{
    using Belrador.Common.Modules.Navigation.Item;

    // Any interface that derives from this one is received directly from the INavButtonContainer/INavButtonGroupContainer which
    // are present for Session, Operations, OperationsMethod, and OperationsMethodViewItem
    // Therefore, if there is a view that needs to be shared to multiple locations, these two are the places to modify.
    public interface INavButton : INavBarItem
    {
        /// <summary>
        /// This is currently managed by the View, so there is no need to provide a value at this time.
        /// </summary>
        bool IsSelected { get; } 
    }
}
