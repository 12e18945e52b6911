/*
 * Which navigation bar, top or left, an item belongs on.
 */
namespace Belrador.Common.Modules.Navigation.Enums
{
    public enum NavBarType
    {
        TopNav,
        LeftNav
    }
}
