namespace Belrador.Common.Modules.Navigation.Button.Base
{
    using Belrador.Common.Modules.Navigation.Item;

    /// <summary>
    /// This is the base interface for navigation button parameters.
    /// Its generic variant takes in any TView that can be used as a selected navigation tab target.
    /// The generic variant is needed so that when processing the different navigation buttons,
    /// there is specific data related to identifying/selecting the tabs, which to which view to navigate 
    /// </summary>
    // This interface is critical to the factory creation of NavButtons. It attempts to minimize the amount of boilerplate needed to create
    // a NavigationButton, while allowing as much extensibility as possible. For example we don't want to limit the factories to only being able to
    // support the StandardNavButtonParameters which could in the most abstract of cases be instantiated data with no strings (because it's data like
    // an XSLXToolConsolidationNavButtonParameters would have an array of properties).
    public interface INavButtonParameters<TView> : INavBarItemParameters
    {
        /// <summary>
        /// Only the button flagged here starts out selected.
        /// </summary>
        bool IsSelectedByDefault { get; }

        /// <summary>
        /// The view that becomes active when the button is chosen.
        /// </summary>
        TView NavigatesTo { get; }
    }
}
