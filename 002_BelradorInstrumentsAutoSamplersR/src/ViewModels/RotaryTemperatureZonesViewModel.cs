/*
 * Temperature zone view model for one board of a rotary inlet. It exposes the rotary valve, sample
 * and transfer line zones, and each is looked up by name from the base on every read.
 */
using System.Collections.Concurrent;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Interfaces;
using Belrador.SL2.ViewModels.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.ViewModels
{
    public sealed class RotaryTemperatureZonesViewModel : TemperatureZoneViewModelBase, ITemperatureZones
    {
        #region CONSTRUCTORS

        public RotaryTemperatureZonesViewModel() { }

        public RotaryTemperatureZonesViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator, typeof(ITemperatureZones), true, boardNumber) { }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// The new modifier hides the base member of the same name, so this property returns the
        /// zone named RotaryValve.
        /// </summary>
        public new ITemperatureZone<double> RotaryValve => GetComponent(nameof(RotaryValve));
        
        public ITemperatureZone<double> Sample => GetComponent(nameof(Sample));

        public ITemperatureZone<double> TransferLine => GetComponent(nameof(TransferLine));

        #endregion // PROPERTIES
    }
}
