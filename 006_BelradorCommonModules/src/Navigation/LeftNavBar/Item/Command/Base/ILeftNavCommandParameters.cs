/*
 * Data for a left-bar item bound to a WPF ICommand and its parameter, with a flag for hiding the
 * item when the command is disabled.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base
{
    using System.Windows.Input;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

    public interface ILeftNavCommandParameters : ILeftNavBarItemParameters, INavBarItemParameters
    {
        ICommand Command { get; }

        object CommandParameter { get; }

        bool HideOnCommandDisable { get; }
    }
}
