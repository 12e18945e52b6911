using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// Temperature zone values defined in DataSettings.json
    ///
    /// To use this, call it with "using E7016C";
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class TemperatureZones : ITemperatureZones, IRefreshable
    {
        private readonly IUnicardComponents _UnicardComponents;

        /// <summary>
        /// Zones are resolved by name on the board at each access.
        /// </summary>
        internal TemperatureZones(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        #region RotaryValve

        ///<summary>
        /// Value for the RotaryValve controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7016C"
        ///</summary>

        public ITemperatureZone<double> RotaryValve => _UnicardComponents.GetTemperatureZone("RotaryValve");

        #endregion RotaryValve

        #region Sample

        ///<summary>
        /// Value for the Sample controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7016C"
        ///</summary>

        public ITemperatureZone<double> Sample => _UnicardComponents.GetTemperatureZone("Sample");

        #endregion Sample

        #region TransferLine

        ///<summary>
        /// Value for the TransferLine controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7016C"
        ///</summary>

        public ITemperatureZone<double> TransferLine => _UnicardComponents.GetTemperatureZone("TransferLine");

        #endregion TransferLine

        #region Methods

        /// <summary>
        /// Gain is applied before zero for each zone. Nothing happens when no zones are configured.
        /// </summary>
        public void ApplyAllZeroGainSetpoints()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                lComponent.Gain.ApplySetpoint();
                lComponent.Zero.ApplySetpoint();
            }
        }

        /// <summary>
        /// Loads in the same gain-then-zero order used when applying.
        /// </summary>
        public void LoadAllZeroGainSetpoints()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                lComponent.Gain.LoadSetpoint();
                lComponent.Zero.LoadSetpoint();
            }
        }

        /// <summary>
        /// Refreshes the controller of every configured zone, not only the three properties exposed
        /// here.
        /// </summary>
        public void Refresh()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                lComponent.Controller.Refresh();
            }
        }

        /// <summary>
        /// Resets safety only on zones whose safety has tripped; the other zones are left alone.
        /// </summary>
        public void ResetSafety()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                if (lComponent.IsSafetyTripped)
                {
                    lComponent.Controller.ResetSafety();
                }
            }
        }

        /// <summary>
        /// Shuts down the heater only in tripped zones and leaves healthy zones running.
        /// </summary>
        public void Safety()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                if (lComponent.IsSafetyTripped)
                {
                    lComponent.Controller.ShutDownHeater();
                }
            }
        }

        /// <summary>
        /// Shuts down every zone whether or not it has tripped.
        /// </summary>
        public void ShutDownAllZones()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                lComponent.Controller.ShutDownHeater();
            }
        }

        /// <summary>
        /// Turns off the heater in every zone; this calls TurnOffHeater, not ShutDownHeater.
        /// </summary>
        public void TurnOffAllZones()
        {
            foreach (var lComponent in _UnicardComponents.GetTemperatureZones())
            {
                lComponent.Controller.TurnOffHeater();
            }
        }
        #endregion Methods
    }
}
