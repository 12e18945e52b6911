namespace Belrador.Common.Modules.Navigation.TabControl.Enums
{
    // Given the concept of ToggleViewModels is a replacement for the TabItems
    // the need for having NavBarType be involved in choosing how to display the view
    // is no longer needed. Specifically, the properties IsVisible will result in
    // the correct implicit data template being selected which is what the ToggleViewModel
    // relies on, and if it's a TabItem, the properties IsSelected and IsVisible will
    // also result in the correct implicit data template which is roughly to its largest
    // extent what the TabItemViewModel is currently demonstrating.
    // Both of the view models mentioned above have a lot of boilerplate code, and for this reason
    // I felt it would be reasonable to collapse these two view models into one that
    // is specified by this property which will be used along with the code injection
    // of customized factory definitions to determine which collection the ViewModel
    // will be added.
    public enum ViewType
    {
        /// <summary>
        /// Shown as a tab that is selected.
        /// </summary>
        TabItem,
        /// <summary>
        /// Shown as a view that is toggled on and off.
        /// </summary>
        ToggleView,
    }
}
