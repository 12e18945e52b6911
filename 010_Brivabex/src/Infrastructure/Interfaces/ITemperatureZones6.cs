/*
 * Groups the three cryo trap zones and the C2 trap zone as read-only double-valued temperature
 * zones.
 */
using Belrador.SL2.Interfaces;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface ITemperatureZones6
    {
        ITemperatureZone<double> CryoTrap1 { get; }
        ITemperatureZone<double> CryoTrap2 { get; }
        ITemperatureZone<double> CryoTrap3 { get; }
        ITemperatureZone<double> C2Trap { get; }
    }
}
