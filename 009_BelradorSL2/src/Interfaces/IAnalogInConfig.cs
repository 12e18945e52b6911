/*
 * Analog input settings: calibration, event publishing, sensor range, and whether the input is
 * treated as a pressure sensor or a voltage sensor.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    public interface IAnalogInConfig : ICalibration<double>, ICanPublishEvents
    {
        double SensorRange { get; }
        void SetSensorRange(double value);
        void SetIsPressureSensor(bool value);
        void SetIsVoltageSensor(bool value);
    }
}
