namespace Belrador.Common.Modules.Navigation.TopNavBar.Enums
{
    /// <summary>
    /// Kinds of top bar buttons. Custom and HeaderOnly cover cases that are not one of the named
    /// screens.
    /// </summary>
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
        // Other names the program's maps use for the same buttons.
        Methods = Method,
        InstrumentSequence = Sequence,
        InstrumentMethod = Method,
        InstrumentAutoLeakChk = LeakCheck,
    }
}
