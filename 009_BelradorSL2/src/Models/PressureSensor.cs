namespace Belrador.SL2.Models
{
    using Belrador.Common.Constants;
    using Belrador.SL2.Handlers;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    using System;
    using System.Windows;

    /// <summary>
    /// Converts converter counts to psi unless raw counts are selected. A custom calculation takes
    /// precedence over the range scaling.
    /// </summary>
    internal class PressureSensor : ComponentCalibration<PressureSensorEvent,PressureSensorEventArgs,double>, IPressureSensorConfig
    {
        private Func<double, double> _CustomCalculate;
        private bool _UseCustomCalculate;
        public PressureSensor(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false)
            : base(eventAggregator, boardNumber, key, name)
        {
            SetIsVirtualComponent(virtualComponent);
            // The range is set to 50 by default, which also clears any custom calculation.
            SetSensorRange(50);
        }

        /// <summary>
        /// DAC hours on the device will truncate to a 12 bit range
        /// 0.3psi needs a DAC value of 0.4884 However; pressure sensors typically calibrate 4mA to 0psi and 20mA to 100 psi
        /// Current loops are series so these effectively match 245.5 dac counts as 0psi and 4707 DAC counts as 100psi
        /// This function calculates those values to a presentable psi
        /// This function takes the gage behind flow controller 1 and the pressure sensor on the back of the cube as an example
        /// psi = round(4707 - 245.5/4096 * 100),4) = 0.3002
        /// </summary>
        /// <param name="value">DAC counts</param>
        /// <returns>psi</returns>
        private double Calculate(double value) => _UseCustomCalculate ? _CustomCalculate.Invoke(value) : Math.Round(value / 4096d * SensorRange, 4);

        /// <summary>
        /// The main purpose of "RawValue" is to keep track of the gages DAC counts 
        /// because we need it in calculation to check and make sure the gage is underflowing
        /// after the correct regression has been chosen so that regression can be recalculated
        /// with the proper gages under flowing or not (on or off)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool SetValue(double value)
        {
            // The raw counts are always stored in DAC before any conversion, so DAC holds the
            // input even when Value is in psi.
            DAC = value;

            // When raw counts are selected, the value is stored without conversion, and any custom
            // calculation is ignored.
            if (IsDACValue)
                return base.SetValue(value);
            else
                return base.SetValue(Calculate(value));
        }

        /// <summary>
        /// Allows developer to set a custom calculation
        /// </summary>
        /// <param name="customCalculate">Func<double,double></param>
        public void SetCustomCalculate(Func<double, double> customCalculate)
        {
            if (customCalculate == null)
            {
                // A null argument turns custom calculation off and then throws, so the sensor
                // falls back to range scaling.
                _UseCustomCalculate = false;
                throw new ArgumentNullException(nameof(customCalculate),
                                                                     "calculate function cannot be null");
            }

            _CustomCalculate = customCalculate;
            _UseCustomCalculate = true;
        }

        public double SensorRange { get; private set; }

        /// <summary>
        /// Setting a range always discards the custom calculation. To keep one, call
        /// SetCustomCalculate after SetSensorRange.
        /// </summary>
        public void SetSensorRange(double value)
        {
            SensorRange = value;
            _UseCustomCalculate = false;
        }

        public bool IsDACValue { get; private set; }

        public void UseDacValue(bool value) => IsDACValue = value;

        internal double DAC { get; private set; }
    }
}
