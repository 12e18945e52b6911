namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base
{
    using System;
    using Belrador.Common.Modules.Navigation.Button.Base;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

    // This interface is intended for when left nav buttons need to whether they can toggle and what group they belong to (for the very specific case
    // of single view type left nav buttons)
    public interface ILeftNavButtonParameters<TView> : INavButtonParameters<TView>, INavBarItemParameters, ILeftNavBarItemParameters
    {
        /// <summary>
        /// Says whether the button can toggle on and off.
        /// </summary>
        bool CanToggle { get; }

        /// <summary>
        /// Only meaningful when HasGroup is true.
        /// </summary>
        Guid GroupId { get; }

        /// <summary>
        /// Tells whether GroupId is set.
        /// </summary>
        bool HasGroup { get; }
    }

    /// <summary>
    /// A selectable button of the left bar, which can be a navigation parent and a group member.
    /// </summary>
    public interface ILeftNavButton : Belrador.Common.Modules.Navigation.Button.INavButton
    {
    }
}
