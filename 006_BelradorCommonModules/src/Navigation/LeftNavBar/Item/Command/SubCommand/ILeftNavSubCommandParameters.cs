/*
 * Command item data that also names, by Guid, the container it sits under.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SubCommand
{
    using System;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;

    public interface ILeftNavSubCommandParameters : ILeftNavCommandParameters, ILeftNavBarItemParameters, INavBarItemParameters
    {
        Guid ContainerId { get; }
    }
}
