/*
 * Exposes the reservoir pressure reading through an ICalibration<double> member.
 */
using Belrador.SL2.Models.Base;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IPressureSensors5
    {
        ICalibration<double> Reservoir { get; }
    }
}
