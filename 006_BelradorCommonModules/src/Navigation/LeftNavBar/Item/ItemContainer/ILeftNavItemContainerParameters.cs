/*
 * Data for a left-bar item that holds nested item parameters. It has a command watched for its
 * enabled state and an option to hide the container when that command is disabled.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

    public interface ILeftNavItemContainerParameters : ILeftNavBarItemParameters, INavBarItemParameters
    {
        IEnumerable<ILeftNavBarItemParameters> Children { get; }

        ICommand CommandToMonitorForDisable { get; }
    
        bool HasChildren { get; }

        bool HideOnCommandDisable { get; }
    }
}
