namespace Belrador.Common.Modules.Navigation.Item
{
    using System;
    using Belrador.Common.Modules.HideBehavior;
    using Belrador.Common.Modules.Navigation.Enums;

    /// <summary>
    /// This base type of interface is extremely general and can be used to store instantiated data to construct any tab/button.
    /// There might be instances where all INavBarItemParameters factories need to know about specific properties so that they
    /// can determine whether to create a particular type of view-based navigation button.
    /// </summary>
    public interface INavBarItemParameters
    {
        /// <summary>
        /// When false, HideBehaviorMonitor is not expected to be used.
        /// </summary>
        bool HasHideBehavior { get; }

        /// <summary>
        /// First line of the header.
        /// </summary>
        string HeaderLine1 { get; }

        /// <summary>
        /// Second line of the header, used only when IsMultiLineHeader is true.
        /// </summary>
        string HeaderLine2 { get; }

        /// <summary>
        /// Watches the condition that hides this item.
        /// </summary>
        IHideBehaviorMonitor HideBehaviorMonitor { get; }

        /// <summary>
        /// Sort position within the bar.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Says whether HeaderLine2 is shown.
        /// </summary>
        bool IsMultiLineHeader { get; }

        /// <summary>
        /// Which bar receives the item.
        /// </summary>
        NavBarType NavBar { get; }

        /// <summary>
        /// Carried over to the built item to identify it in collections.
        /// </summary>
        Guid UniqueId { get; }
    }
}
