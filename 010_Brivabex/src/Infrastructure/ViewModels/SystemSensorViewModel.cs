/*
 * Exposes a single calibration item named "System", held by the calibration base class, which is
 * fed by PressureSensorEvent and keyed on the IPressureSensors4 interface type.
 */
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class SystemSensorViewModel : CalibrationItemViewModelBase<PressureSensorEvent, PressureSensorEventArgs, double>, IPressureSensors4
    {
        #region Constructors

        public SystemSensorViewModel()
        {
            if (IsDesignTime)
            {
            }
        }

        internal SystemSensorViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IPressureSensors4), null, false, 0)
        {
            if (IsDesignTime)
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The lookup runs on each access, and PressureSensorsViewModel reads it through its own
        /// System property.
        /// </summary>
        public ICalibration<double> System => GetComponent("System");

        #endregion Properties
    }
}
