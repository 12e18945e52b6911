namespace Belrador.Common.Modules.Navigation.LeftNavBar.Enums
{
    /// <summary>
    /// This enum serves as a replacement for the INavItem pattern creating a new interface for each type of button
    /// </summary>
    public enum LeftNavItemType
    {
        /// <summary>
        /// The left nav bar item is a unique user control
        /// </summary>
        Custom = 0,

        /// <summary>
        /// the left nav button is represented by a command
        /// </summary>
        SingleLineCommand = 1,

        /// <summary>
        /// the left nav button is represented by a command with a description underneath
        /// </summary>
        MultiLineCommand = 2,

        /// <summary>
        /// the left nav button is represented by a button containing subitems
        /// </summary>
        ItemContainer = 3,

        /// <summary>
        /// A command shown inside an item container.
        /// </summary>
        SubCommand = 4,
        /// <summary>
        /// A visual divider with no command.
        /// </summary>
        Separator = 5,
        /// <summary>
        /// A button that navigates to a view.
        /// </summary>
        Navigation = 6,

        /// <summary>
        /// Behaves in a toggle-like manner where if one left nav button in a toggle group is clicked, the other left nav button in the 
        /// left nav group is disabled
        /// </summary>
        ViewToggle = 7,

        /// <summary>
        /// Behaves as a single button that toggles its own visibility and view
        /// </summary>
        ViewToggleCommand = 8,
        /// <summary>
        /// Empty space used for layout.
        /// </summary>
        Spacer = 9,

        /// <summary>
        /// the left nav button is represented by a sub command but allows the click to be processed with touch input
        /// </summary>
        TouchSubCommand = 10,
    }
}
