/*
 * Separator data; IsChild tells whether it sits inside a container, and ContainerId names that
 * container.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Separator
{
    using System;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

    public interface ILeftNavBarSeparatorParameters : ILeftNavBarItemParameters, INavBarItemParameters
    {
        Guid ContainerId { get; }

        bool IsChild { get; }
    }
}
