/*
 * Exposes loop, stream and trap voltage readings, each through an ICalibration<double>.
 */
using Belrador.SL2.Models.Base;

namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IVoltageSensors
    {
        ICalibration<double> Loop { get; }
        ICalibration<double> Stream { get; }
        ICalibration<double> Trap { get; }
    }
}
