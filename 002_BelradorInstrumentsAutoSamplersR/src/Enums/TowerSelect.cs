/*
 * Tower numbers start at 1 and no member has 0, so default(TowerSelect) names no tower.
 */
using System.ComponentModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public enum TowerSelect
    {
        [Description("Error")]
        Error = -1,

        [Description("Tower 1")]
        Tower1 = 1,

        [Description("Tower 2")]
        Tower2 = 2,

        [Description("Tower 3")]
        Tower3 = 3,
    }
}
