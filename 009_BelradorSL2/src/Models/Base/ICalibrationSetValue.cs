using Belrador.MVVM.Models;

namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// Interface <see cref="ICalibrationSetValue{TValue}" /> is a calibrated component whose value can be set
    /// </summary>
    internal interface ICalibrationSetValue<TValue> : ICalibration<TValue>
    {
        #region Method Block
        /// <summary>
        /// Sets the value of the Value property to the specified value property
        /// and then fires the OnPropertyChanged event for the Value property.
        /// </summary>
        /// <param name="value">
        /// A TValue object that describes the new value
        /// </param>
        bool SetValue(TValue value);
        #endregion
    }
}
