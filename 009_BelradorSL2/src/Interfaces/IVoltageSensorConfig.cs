/*
 * Voltage sensor settings: calibration, event publishing, and a ValueMultiple with its setter.
 */
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    public interface IVoltageSensorConfig : ICalibration<double>, ICanPublishEvents
    {
        double ValueMultiple { get; }
        void SetValueMultiple(double value);
    }
}
