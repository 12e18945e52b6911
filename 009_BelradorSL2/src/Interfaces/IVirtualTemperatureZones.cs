/*
 * Two virtual temperature zones with double values, which ITemperatureZones inherits next to its
 * four physical zones.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualTemperatureZones
    {
        #region Property Block
        IComponentSetValue<double> VirtualTemperatureZone1 { get; }
        IComponentSetValue<double> VirtualTemperatureZone2 { get; }
        #endregion
    }
}
