/*
 * Groups four read-only double-valued temperature zones: trap 1, M1 bulkhead, back rotary and GC
 * transfer line.
 */
using Belrador.SL2.Interfaces;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface ITemperatureZones4
    {
        ITemperatureZone<double> Trap1 { get; }
        ITemperatureZone<double> M1BulkHead { get; }
        ITemperatureZone<double> BackRotary { get; }
        ITemperatureZone<double> GCTransferLine { get; }
    }
}
