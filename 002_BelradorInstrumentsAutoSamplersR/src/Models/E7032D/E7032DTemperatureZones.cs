using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// Temperature zone values defined in DataSettings.json
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DTemperatureZones : I7032DTemperatureZones, IRefreshable
    {
        private readonly IUnicardComponents _UnicardController;

        public E7032DTemperatureZones(IUnicardComponents unicardController)
        {
            _UnicardController = unicardController;
        }

        #region RotaryValve

        ///<summary>
        /// Value for the RotaryValve controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7032D"
        ///</summary>

        public ITemperatureZone<double> RotaryValve => _UnicardController.GetTemperatureZone("RotaryValve");

        #endregion RotaryValve

        #region TransferLine

        ///<summary>
        /// Value for the TransferLine controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7032D"
        ///</summary>

        public ITemperatureZone<double> TransferLine => _UnicardController.GetTemperatureZone("TransferLine");

        #endregion TransferLine

        #region Sample

        ///<summary>
        /// Value for the Sample controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7032D"
        ///</summary>

        public ITemperatureZone<double> Sample => _UnicardController.GetTemperatureZone("Sample");

        #endregion Sample

        #region Cryofocuser

        ///<summary>
        /// Value for the Cryofocuser controller whose IO is defined in DataSettings.json
        ///
        ///Call this with "using E7032D"
        ///</summary>

        public ITemperatureZone<double> Cryofocuser => _UnicardController.GetTemperatureZone("Cryofocuser");

        #endregion Cryofocuser


        #region Methods

        /// <summary>
        /// Without an explicit propertyName the caller's member name selects the zone, so a call
        /// from a method not named like a zone needs the name passed in.
        /// </summary>
        public void SetSetpoint(double value, [CallerMemberName] string propertyName = null)
        {
            _UnicardController.GetTemperatureZone(propertyName).Controller.SetSetpoint(value);
        }

        /// <summary>
        /// heaterMax is a byte, which limits it to 0 to 255.
        /// </summary>
        public void SetSetpoint(double value, byte heaterMax, [CallerMemberName] string propertyName = null)
        {
            _UnicardController.GetTemperatureZone(propertyName).Controller.SetSetpoint(value, heaterMax);
        }

        public void SetHeaterMax(byte value, [CallerMemberName] string propertyName = null)
        {
            _UnicardController.GetTemperatureZone(propertyName).Controller.SetHeaterMax(value);
        }

        public void TurnOffHeater([CallerMemberName] string propertyName = null)
        {
            _UnicardController.GetTemperatureZone(propertyName).Controller.TurnOffHeater();
        }

        /// <summary>
        /// Refreshes every zone the board lists, including any without a property here.
        /// </summary>
        public void Refresh()
        {
            foreach (var component in _UnicardController.GetTemperatureZones())
            {
                component.Controller.Refresh();
            }
        }

        /// <summary>
        /// Loads gain, then zero, for every listed zone.
        /// </summary>
        public void LoadAllCalibrationSetpoints()
        {
            foreach (var lComponent in _UnicardController.GetTemperatureZones())
            {
                lComponent.Gain.LoadSetpoint();
                lComponent.Zero.LoadSetpoint();
            }

        }

        public void ApplyAllCalibrationSetpoints()
        {
            foreach (var lComponent in _UnicardController.GetTemperatureZones())
            {
                lComponent.Gain.ApplySetpoint();
                lComponent.Zero.ApplySetpoint();
            }
        }

        /// <summary>
        /// Turns off the rotary valve, transfer line and sample heaters, in that order.
        /// </summary>
        public void TurnOffAllHeaters()
        {
            RotaryValve.Controller.TurnOffHeater();

            TransferLine.Controller.TurnOffHeater();

            Sample.Controller.TurnOffHeater();
        }

        #endregion Methods
    }
}
