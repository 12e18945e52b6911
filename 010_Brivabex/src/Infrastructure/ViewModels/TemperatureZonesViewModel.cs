/*
 * Exposes twelve named temperature zones held by the base class, which receives the event
 * aggregator and is keyed on the ITemperatureZones interface type. Each property is a name lookup,
 * and these names are the ones DisplayNamesViewModel labels. Callers can enumerate the zones or
 * apply every zone's gain and zero setpoints in one call.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;
using System.Collections.Generic;

namespace Brivabex.Infrastructure.ViewModels
{
    public class TemperatureZonesViewModel : TemperatureZoneViewModelBase, ITemperatureZones, ITemperatureZones4, ITemperatureZones5, ITemperatureZones6
    {
        #region Constructors

        public TemperatureZonesViewModel()
        {
            if (IsDesignTime)
            {
            }
        }

        /// <summary>
        /// This constructor is public, and DisplayNamesViewModel creates its instance through it.
        /// </summary>
        public TemperatureZonesViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(ITemperatureZones), false, 0)
        {
            if (IsDesignTime)
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Each zone is looked up by its name string on every read, so the strings must match the
        /// component names known to the base class.
        /// </summary>
        public ITemperatureZone<double> Trap1 => GetComponent("Trap1");

        public ITemperatureZone<double> M1BulkHead => GetComponent("M1BulkHead");

        public ITemperatureZone<double> BackRotary => GetComponent("BackRotary");

        public ITemperatureZone<double> GCTransferLine => GetComponent("GCTransferLine");

        public ITemperatureZone<double> Trap2 => GetComponent("Trap2");

        public ITemperatureZone<double> M2BulkHead => GetComponent("M2BulkHead");

        public ITemperatureZone<double> FrontRotary => GetComponent("FrontRotary");

        public ITemperatureZone<double> SampleTransferLine => GetComponent("SampleTransferLine");

        public ITemperatureZone<double> CryoTrap1 => GetComponent("CryoTrap1");

        public ITemperatureZone<double> CryoTrap2 => GetComponent("CryoTrap2");

        public ITemperatureZone<double> CryoTrap3 => GetComponent("CryoTrap3");

        public ITemperatureZone<double> C2Trap => GetComponent("C2Trap");

        #endregion Properties

        #region E7200DataService methods

        /// <summary>
        /// For each zone the gain setpoint is applied before the zero setpoint. The zones are taken
        /// in the order GetComponents yields them.
        /// </summary>
        internal void ApplyAllZeroGainSetpoints()
        {
            foreach (var temperatureZone in GetTemperatureZones())
            {
                temperatureZone.Gain.ApplySetpoint();
                temperatureZone.Zero.ApplySetpoint();
            }
        }

        /// <summary>
        /// Returns the base class's component collection directly, rather than a list built from
        /// the named properties above.
        /// </summary>
        internal IEnumerable<ITemperatureZone<double>> GetTemperatureZones()
        {
            return GetComponents();
        }

        #endregion E7200DataService methods
    }
}
