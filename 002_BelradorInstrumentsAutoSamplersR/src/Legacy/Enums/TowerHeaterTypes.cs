using System.ComponentModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy.Enums
{
    /// <summary>
    /// These codes differ from the zone order elsewhere: TransferLine is 0 here, RotaryValve is 1
    /// and Sample is 2.
    /// </summary>
    public enum TowerHeaterTypes
    {
        [Description("Error")]
        Error = -1,

        [Description("Transfer Line")]
        TransferLine = 0,

        [Description("Rotary Valve")]
        RotaryValve = 1,

        [Description("Sample")]
        Sample = 2,
    }
}
