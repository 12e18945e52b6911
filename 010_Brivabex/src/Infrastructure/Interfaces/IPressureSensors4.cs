/*
 * Exposes the system pressure reading through an ICalibration<double> member.
 */
using Belrador.SL2.Models.Base;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IPressureSensors4
    {
        ICalibration<double> System { get; }
    }
}
