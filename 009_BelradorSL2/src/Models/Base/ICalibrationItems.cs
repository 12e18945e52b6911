namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// Every calibrated component exposes both a Gain item and a Zero item, each holding an int
    /// value.
    /// </summary>
    public interface ICalibrationItems
    {
        #region Property Block
        /// <summary>
        /// Gets the Gain calibration item
        /// </summary>
        ICalibrationItem<int> Gain { get; }
        /// <summary>
        /// Gets the Zero calibration item
        /// </summary>
        ICalibrationItem<int> Zero { get; }
        #endregion
    }
}
