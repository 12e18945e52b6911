/*
 * Left-bar item that reports its LeftNavItemType and can take one button, or several, as its
 * navigation parent.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    using System.Collections.Generic;
    using Belrador.Common.Modules.Navigation.Button;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;

    public interface ILeftNavBarItem : INavBarItem
    {
        LeftNavItemType LeftNavItemType { get; }

        void SetNavigationParent(INavButton parent);

        void SetNavigationParents(IEnumerable<INavButton> parents);
    }
}
