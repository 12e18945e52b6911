/*
 * Exposes a single calibration item named "Reservoir", held by the calibration base class, which
 * is fed by AnalogInEvent and keyed on the IPressureSensors5 interface type.
 */
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class ReservoirSensorViewModel : CalibrationItemViewModelBase<AnalogInEvent, AnalogInEventArgs, double>, IPressureSensors5
    {
        #region Constructors

        public ReservoirSensorViewModel()
        {
            if (IsDesignTime)
            {
            }
        }

        internal ReservoirSensorViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IPressureSensors5), null, false, 0)
        {
            if (IsDesignTime)
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The lookup runs on each access, and PressureSensorsViewModel reads it through its own
        /// Reservoir property.
        /// </summary>
        public ICalibration<double> Reservoir => GetComponent("Reservoir");

        #endregion Properties
    }
}
