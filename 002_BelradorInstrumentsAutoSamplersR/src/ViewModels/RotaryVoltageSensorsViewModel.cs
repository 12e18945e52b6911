/*
 * Voltage sensor view model for one board, built on the calibration-item base with double values
 * and a null third constructor argument. E7016DPositionViewModel listens to its EncoderVoltage
 * item.
 */
using System.Collections.Concurrent;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Prism.Events;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels
{
    public class RotaryVoltageSensorsViewModel 
        : CalibrationItemViewModelBase<VoltageSensorEvent, VoltageSensorEventArgs, double>, IVoltageSensors
    {
        #region CONSTRUCTORS

        public RotaryVoltageSensorsViewModel() { }

        internal RotaryVoltageSensorsViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator,
                   typeof(IVoltageSensors),
                   null,
                   true,
                   boardNumber)
        {
        }

        #endregion // CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Looks up the component named EncoderVoltage on every read.
        /// </summary>
        public Belrador.SL2.Models.Base.ICalibration<double> EncoderVoltage => GetComponent("EncoderVoltage");

        #endregion // PROPERTIES
    }
}
