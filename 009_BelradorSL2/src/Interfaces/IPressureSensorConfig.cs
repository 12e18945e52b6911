/*
 * Pressure sensor settings: calibration, event publishing, sensor range, a flag for whether the
 * DAC value is used, and a setter for a custom double-to-double calculation function.
 */
using Belrador.SL2.Models.Base;
using System;

namespace Belrador.SL2.Interfaces
{
    public interface IPressureSensorConfig : ICalibration<double>, ICanPublishEvents
    {
        #region Property Block
        double SensorRange { get; }
        bool IsDACValue { get; }
        #endregion

        #region Method Block
        void SetSensorRange(double value);
        void UseDacValue(bool value);
        void SetCustomCalculate(Func<double, double> customCalculate);
        #endregion
    }
}
