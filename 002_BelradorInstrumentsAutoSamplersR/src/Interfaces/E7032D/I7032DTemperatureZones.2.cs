/*
 * Extends ITemperatureZones with a cryofocuser zone that uses the same double-valued zone type.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DTemperatureZones : ITemperatureZones
    {
        ITemperatureZone<double> Cryofocuser { get; }
    }
}
