/*
 * Holds an analog input reading and converts the raw number passed to SetValue before storing it
 * through the calibration base. The raw input is kept in DAC. The stored value depends on the
 * mode: pressure mode scales by SensorRange, voltage mode divides by 1000, and otherwise the raw
 * number is stored as is. The two mode flags exclude each other, but both may be false.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class AnalogIn : ComponentCalibration<AnalogInEvent, AnalogInEventArgs, double>, IAnalogInConfig
    {
        #region Constructor

        public AnalogIn(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false) : base(eventAggregator, boardNumber, key, name)
        {
            SetIsVirtualComponent(virtualComponent);

            IsPressureSensor = false;
        }
        #endregion        

        #region Internal Properties
        internal double DAC { get; private set; }
        #endregion

        #region Public Properties

        public bool IsPressureSensor { get; private set; }

        public bool IsVoltageSensor { get; private set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// Example: raw 2048 with SensorRange 150 gives 2048 / 4096 * 150 = 75. While SensorRange
        /// is still 0, every pressure reading is 0.
        /// </summary>
        private double CalculatePressure(Double value)
        {
            return Math.Round(value / 4096.0 * SensorRange, 4);
        }

        private double CalculateVoltage(Double value)
        {
            return Math.Round(value / 1000.0, 4);
        }
        #endregion

        #region SetValue
        /// <summary>
        /// DAC is updated before the base call, so it holds the latest raw number even if the base
        /// rejects the value. Changing the mode or the range does not recompute the stored value;
        /// the change applies from the next call.
        /// </summary>
        public override Boolean SetValue(double value)
        {
            DAC = value;

            if (IsPressureSensor)   return     base.SetValue(CalculatePressure(value));

            else if (IsVoltageSensor)    return base.SetValue(CalculateVoltage(value));

            return base.SetValue(value);
        }
        #endregion

        #region SensorRange
        public Double SensorRange { get; private set; }

        #region SetSensorRange
        public void SetSensorRange(double value)
        {
            SensorRange = value;
        }
        #endregion
        #endregion

        #region IsPressureSensor
        public void SetIsPressureSensor(bool value)
        {
            if (value)
                IsVoltageSensor = false;

            IsPressureSensor = value;
        }
        #endregion

        #region IsVoltageSensor
        public void SetIsVoltageSensor(bool value)
        {
            if (value)
                IsPressureSensor = false;

            IsVoltageSensor = value;
        }
        #endregion
    }
}
