/*
 * Gives named access to the heated and cryogenic temperature zones held by the Unicard controller
 * and runs bulk operations over them. The named properties look each zone up by its interface
 * member name. The bulk methods instead iterate every zone returned by GetTemperatureZones, so
 * they also reach zones that have no property here. Cryo shutdown limits only the three cryo
 * traps, while the safety methods act only on zones whose safety has tripped.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.MVVM.Models;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Interfaces;

    #region ITemperatureZones, ITemperatureZones4, ITemperatureZones5, ITemperatureZones6

    internal class TemperatureZones : ITemperatureZones, ITemperatureZones4, ITemperatureZones5, ITemperatureZones6, IRefreshable
    {
        #region Fields

        /// <summary>
        /// Source of every zone; nothing is cached, so each property read performs a fresh lookup.
        /// </summary>
        private IUnicardComponents _Controller;

        #endregion

        #region Constructors

        internal TemperatureZones(IUnicardComponents controller)
        {
            this._Controller = controller;
        }

        #endregion

        #region Properties

        public ITemperatureZone<double> BackRotary
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.BackRotary)); }
        }

        public ITemperatureZone<double> CryoTrap1
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.CryoTrap1)); }
        }

        public ITemperatureZone<double> CryoTrap2
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.CryoTrap2)); }
        }

        public ITemperatureZone<double> CryoTrap3
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.CryoTrap3)); }
        }

        public ITemperatureZone<double> FrontRotary
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.FrontRotary)); }
        }

        public ITemperatureZone<double> GCTransferLine
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.GCTransferLine)); }
        }

        public ITemperatureZone<double> M1BulkHead
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.M1BulkHead)); }
        }

        public ITemperatureZone<double> M2BulkHead
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.M2BulkHead)); }
        }

        public ITemperatureZone<double> SampleTransferLine
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.SampleTransferLine)); }
        }

        public ITemperatureZone<double> Trap1
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.Trap1)); }
        }

        public ITemperatureZone<double> Trap2
        {
            get { return this._Controller.GetTemperatureZone(nameof(ITemperatureZones.Trap2)); }
        }

        public ITemperatureZone<double> C2Trap
        {
            get { return _Controller.GetTemperatureZone(nameof(ITemperatureZones.C2Trap)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refresh is public as part of IRefreshable, while the setpoint and turn-off methods stay
        /// internal.
        /// </summary>
        public void Refresh()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                // Refreshes through each zone's controller rather than through the zone itself.
                zone.Controller.Refresh();
            }
        }

        internal void LoadAllZeroGainSetpoints()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                // Gain is loaded before zero, zone by zone, in the order the controller returns
                // them.
                zone.Gain.LoadSetpoint();
                zone.Zero.LoadSetpoint();
            }
        }

        internal void ApplyAllZeroGainSetpoints()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                zone.Gain.ApplySetpoint();
                zone.Zero.ApplySetpoint();
            }
        }

        internal void TurnOffAllCryo()
        {
            // Sets the heater maximum to 0 rather than calling TurnOffHeater, and only on
            // CryoTrap1 to CryoTrap3; C2Trap and every other zone are untouched.
            this.CryoTrap1.Controller.SetHeaterMax(0);
            this.CryoTrap2.Controller.SetHeaterMax(0);
            this.CryoTrap3.Controller.SetHeaterMax(0);
        }

        internal void TurnOffAllZones()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                // Every zone's heater is switched off, including the cryo traps.
                zone.Controller.TurnOffHeater();
            }
        }

        /// <summary>
        /// Only reset if it has tripped.
        /// </summary>
        public void ResetSafety()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                // Zones whose safety has not tripped are skipped, so the call does nothing when no
                // zone has tripped.
                if (zone.IsSafetyTripped)
                {
                    zone.Controller.ResetSafety();
                }
            }
        }

        /// <summary>
        /// Only shutdown if it has tripped.
        /// </summary>
        public void Safety()
        {
            foreach (var zone in this._Controller.GetTemperatureZones())
            {
                // Only tripped zones have their heater shut down; the others keep their current
                // heater state.
                if (zone.IsSafetyTripped)
                {
                    zone.Controller.ShutDownHeater();
                }
            }
        }

        #endregion
    }

    #endregion
}
