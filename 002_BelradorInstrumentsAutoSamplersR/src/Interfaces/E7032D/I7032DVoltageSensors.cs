using Belrador.SL2.Models.Base;
using Belrador.MVVM.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// This interface defines all of the Voltage Sensors for the Unicord
    /// </summary>
    public interface I7032DVoltageSensors
    {
        /// <summary>
        /// Calibrated voltage reading for the stream, looked up by name on each access.
        /// </summary>
        ICalibration<double> Stream { get; }
        ICalibration<double> Loop { get; }

        #region Methods

        /// <summary>
        /// Loads gain and zero setpoints for both the stream and loop sensors.
        /// </summary>
        void LoadAllZeroGainSetpoints();

        /// <summary>
        /// Applies what LoadAllZeroGainSetpoints loaded, so call it after a load.
        /// </summary>
        void ApplyAllZeroGainSetpoints();

        void Refresh();

        #endregion Methods
    }
}
