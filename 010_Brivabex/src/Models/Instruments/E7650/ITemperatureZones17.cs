/*
 * Groups the loop, junction, transfer line to 7200 and second auxiliary temperature zones, each
 * read-only.
 */
using Belrador.SL2.Interfaces;

namespace Brivabex.Models.Instruments.E7650
{
    public interface ITemperatureZones17
    {
        ITemperatureZone<double> Loop { get; }
        ITemperatureZone<double> Junction { get; }
        ITemperatureZone<double> TransferLineTo7200 { get; }
        ITemperatureZone<double> Aux2 { get; }
    }
}
