/*
 * Groups the gripper, transfer line, oven and first auxiliary temperature zones, each read-only
 * and holding doubles.
 */
using Belrador.SL2.Interfaces;

namespace Brivabex.Models.Instruments.E7650
{
    public interface ITemperatureZones16
    {
        ITemperatureZone<double> Gripper { get; }
        ITemperatureZone<double> TransferLine { get; }
        ITemperatureZone<double> Oven { get; }
        ITemperatureZone<double> Aux1 { get; }
    }
}
