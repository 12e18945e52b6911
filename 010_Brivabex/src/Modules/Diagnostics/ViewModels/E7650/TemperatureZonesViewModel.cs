/*
 * Gives the view the eight 7650 temperature zones. Each property looks up its zone through the
 * base class's GetComponent, using its own name as the key. The base is built with the
 * ITemperatureZones7650 type.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.ViewModels.Base;
using Brivabex.Models.Instruments.E7650;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
    public class TemperatureZonesViewModel : TemperatureZoneViewModelBase, ITemperatureZones7650, ITemperatureZones16, ITemperatureZones17
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="TemperatureZonesViewModel"/> class.
        /// </summary>
        public TemperatureZonesViewModel()
            : base()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// The design-time check comes after the base constructor has already run with the
        /// aggregator and interface type.
        /// </summary>
        internal TemperatureZonesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(ITemperatureZones7650))
        {
            if (IsDesignTime)
            {
                return;
            }
        }
        #endregion Constructor

        #region Temperature Zones

        /// <summary>
        /// The key is the property name, so renaming a property changes which component is looked
        /// up. The lookup runs on every read.
        /// </summary>
        public ITemperatureZone<double> Gripper => GetComponent(nameof(Gripper));

        public ITemperatureZone<double> TransferLine => GetComponent(nameof(TransferLine));

        public ITemperatureZone<double> Oven => GetComponent(nameof(Oven));

        public ITemperatureZone<double> Aux1 => GetComponent(nameof(Aux1));

        public ITemperatureZone<double> Loop => GetComponent(nameof(Loop));

        public ITemperatureZone<double> Junction => GetComponent(nameof(Junction));

        public ITemperatureZone<double> TransferLineTo7200 => GetComponent(nameof(TransferLineTo7200));

        public ITemperatureZone<double> Aux2 => GetComponent(nameof(Aux2));
        #endregion Temperature Zones
    }
}
