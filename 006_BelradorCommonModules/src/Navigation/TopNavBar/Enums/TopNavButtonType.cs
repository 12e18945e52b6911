/*
 * Kinds of top-bar button, listed without explicit numbers, so each value equals its position
 * counting from Home at 0; reordering the list changes those numbers.
 */
namespace Belrador.Common.Modules.Navigation.TopNavBar.Enums
{
    public enum TopNavButtonType
    {
        Home,
        View,
        Conditioner,
        Vase,
        Dilution,
        Sequence,
        Method,
        Settings,
        Reports,
        LeakCheck,
        Monitors,
        Procedure,
        Custom,
        Analysis,
        SamplePrep,
        HeaderOnly,
    }
}
