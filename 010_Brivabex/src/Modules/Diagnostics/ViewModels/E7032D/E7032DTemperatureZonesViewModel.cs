/*
 * Shows the 7032D temperature zones for the diagnostics view. The runtime constructor gives the
 * base class the aggregator and the I7032DTemperatureZones type. Each zone property returns
 * whatever GetComponent finds under the property's own name, so a renamed property looks up a
 * different key.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Interfaces;
using Belrador.SL2.ViewModels.Base;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// ViewModel that wraps the Analytical Heaters zones.
    /// </summary>
    public class E7032DTemperatureZonesViewModel : TemperatureZoneViewModelBase, I7032DTemperatureZones
    {
        #region Constructor

        /// <summary>
        /// Used for design time.
        /// </summary>
        public E7032DTemperatureZonesViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// The design-time check here comes after the base constructor has already run with the
        /// aggregator.
        /// </summary>
        internal E7032DTemperatureZonesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(I7032DTemperatureZones), false)
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Cryofocuser, RotaryValve, Sample and TransferLine each look up by nameof, so each read
        /// goes through GetComponent with that key.
        /// </summary>
        public ITemperatureZone<double> Cryofocuser => GetComponent(nameof(Cryofocuser));

        public ITemperatureZone<double> RotaryValve => GetComponent(nameof(RotaryValve));

        public ITemperatureZone<double> Sample => GetComponent(nameof(Sample));

        public ITemperatureZone<double> TransferLine => GetComponent(nameof(TransferLine));

        #endregion Properties
    }
}
