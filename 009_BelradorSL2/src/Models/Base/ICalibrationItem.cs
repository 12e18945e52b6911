namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// This interface is implemented by the various Gain and Zero calibration items used by a
    /// <see cref="Belrador.SL2.Models.Base.ICalibration{TValue}" /> object
    /// </summary>
    public interface ICalibrationItem<TValue> : IComponentValue<TValue>, IComponentSetValue<TValue>
    {
        #region Property Block
        /// <summary>
        /// Gets or sets the Setpoint of the calibration item
        /// </summary>
        int Setpoint { get; set; }
        #endregion

        #region Method Block
        /// <summary>
        /// Applies the value of Setpoint by calling the parent's ApplyCalibration method
        /// and passing this instance to be applied
        /// </summary>
        void ApplySetpoint();
        /// <summary>
        /// Loads the Setpoint property directly from the unicard
        /// </summary>
        void LoadSetpoint();
        #endregion
    }
}
