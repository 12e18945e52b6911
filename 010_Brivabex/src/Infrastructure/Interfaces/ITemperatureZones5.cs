/*
 * Groups four read-only double-valued temperature zones: trap 2, M2 bulkhead, front rotary and
 * sample transfer line.
 */
using Belrador.SL2.Interfaces;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface ITemperatureZones5
    {
        ITemperatureZone<double> Trap2 { get; }
        ITemperatureZone<double> M2BulkHead { get; }
        ITemperatureZone<double> FrontRotary { get; }
        ITemperatureZone<double> SampleTransferLine { get; }
    }
}
