/*
 * Top-bar button data. It adds a unique name, a button kind, checked and unchecked images typed as
 * object, a last-button flag, and whether the button leads to a left-bar view.
 */
namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    using System.Windows.Media;
    using Belrador.Common.Modules.Navigation.Button.Base;
    using Belrador.Common.Modules.Navigation.Item;
    using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

    public interface ITopNavButtonParameters<TView> : INavButtonParameters<TView>, INavBarItemParameters
    {
        string UniqueName { get; }

        TopNavButtonType TopNavButtonType { get; }

        object ButtonCheckedImage { get; }

        object ButtonUncheckedImage { get; }

        bool IsLastButton { get; }

        bool NavigatesToLeftNav { get; }
    }
}
