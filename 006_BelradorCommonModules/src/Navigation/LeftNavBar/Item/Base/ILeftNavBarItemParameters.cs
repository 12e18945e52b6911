namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    using System;
    using System.Collections.Generic;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;

    /// <summary>
    /// Left bar parameters, naming the item type and the parent buttons it locks.
    /// </summary>
    public interface ILeftNavBarItemParameters : INavBarItemParameters
    {
        /// <summary>
        /// The type of left bar item to build.
        /// </summary>
        LeftNavItemType LeftNavItemType { get; }

        /// <summary>
        /// Contains the ids for the left nav buttons that relate to those left nav bar items that should be used to "lock"
        /// or become disabled when this instance of a left nav bar item becomes visible
        /// </summary>
        IEnumerable<Guid> NavigationParentIds { get; }
    }
}
