/*
 * Four physical temperature zones with double values, plus two inherited virtual ones; the
 * property names feed UnicardComponentNames.TemperatureZones.All by reflection.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface ITemperatureZones : IVirtualTemperatureZones
    {
        #region Property Block
        IComponentSetValue<double> TemperatureZone1 { get; }
        IComponentSetValue<double> TemperatureZone2 { get; }
        IComponentSetValue<double> TemperatureZone3 { get; }
        IComponentSetValue<double> TemperatureZone4 { get; }
        #endregion
    }
}
