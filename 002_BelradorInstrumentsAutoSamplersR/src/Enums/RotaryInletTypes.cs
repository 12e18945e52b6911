/*
 * Inlet model codes with explicit values and display text in Description attributes. Error is -1,
 * 4 and 5 are reserved, and E7032D follows them at 6.
 */
using System.ComponentModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public enum RotaryInletTypes
    {
        [Description("Error")]
        Error = -1,

        [Description("Single Can Canstand Inlet")]
        SingleCan = 0,

        [Description("E7016CA2")]
        E7016CA2 = 1,

        [Description("E7016D")]
        E7016D = 2,

        [Description("E7032")]
        E7032 = 3,

        [Description("Reserved 1")]
        Reserved1 = 4,

        [Description("Reserved 2")]
        Reserved2 = 5,

        [Description("E7032D")]
        E7032D = 6,
    }
}
