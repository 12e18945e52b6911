using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// Units differ between the two flows: Stream is in liters per minute and Loop in cc per
    /// minute.
    /// </summary>
    public interface I7032DVoltageSensors
    {
        /// <summary>
        /// Returns calibrated stream inlet flow in liters per minute
        /// </summary>
        ICalibration<double> Stream { get; }

        /// <summary>
        /// Returns calibrated sample loop flow in ccs per minute
        /// </summary>
        ICalibration<double> Loop { get; }
    }
}
