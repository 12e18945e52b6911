using Belrador.SL2.Models.Base;
using Belrador.MVVM.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// This interface defines all of the Pressure Sensors for the Unicord
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public interface I7032DPressureSensors
    {
        /// <summary>
        /// Calibrated pressure sensor looked up by the name "P1".
        /// </summary>
        ICalibration<double> P1 { get; }
        ICalibration<double> P2 { get; }

        #region Methods

        /// <summary>
        /// Reads fresh values from every pressure sensor on the board.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Loads the gain and zero setpoints for every pressure sensor.
        /// </summary>
        void LoadAllCalibrationSetpoints();

        /// <summary>
        /// Applies the loaded gain and zero setpoints. Call LoadAllCalibrationSetpoints first so
        /// the values applied are current.
        /// </summary>
        void ApplyAllCalibrationSetpoints();

        #endregion Methods
    }
}
