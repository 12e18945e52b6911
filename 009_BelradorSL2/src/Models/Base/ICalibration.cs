using System.ComponentModel;
using Belrador.MVVM.Models;

namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// A component whose value is read through a gain and zero calibration.
    /// </summary>
    public interface ICalibration<TValue> : IComponentValue<TValue>, ICalibrationItems, IRefreshable, INotifyPropertyChanged
    {
    }
}
