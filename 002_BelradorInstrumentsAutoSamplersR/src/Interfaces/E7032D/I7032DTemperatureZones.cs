/*
 * Describes the E7032D heated zones: four named zone properties plus commands that pick a zone by
 * name. The name-taking methods use CallerMemberName, so when the name is left out the caller's
 * own member name selects the zone. For example, calling SetSetpoint(50) from inside a member
 * named Sample targets the "Sample" zone.
 */
using Belrador.MVVM.Interfaces;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using System.Runtime.CompilerServices;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// This file holds interfaces for the E7032D Temperature Zones
    ///
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DTemperatureZones : ITemperatureZones

    {
        #region RotaryValve

        ITemperatureZone<double> RotaryValve { get; }

        #endregion RotaryValve

        #region TransferLine

        ITemperatureZone<double> TransferLine { get; }

        #endregion TransferLine

        #region Sample

        ITemperatureZone<double> Sample { get; }

        #endregion Sample

        #region Cryofocuser

        ITemperatureZone<double> Cryofocuser { get; }

        #endregion Cryofocuser

        #region Methods

        /// <summary>
        /// propertyName must match a zone name that the component lookup knows.
        /// </summary>
        void SetSetpoint(double value, [CallerMemberName] string propertyName = null);

        void SetSetpoint(double value, byte heaterMax, [CallerMemberName] string propertyName = null);

        void SetHeaterMax(byte value, [CallerMemberName] string propertyName = null);

        void TurnOffHeater([CallerMemberName] string propertyName = null);

        /// <summary>
        /// `new` hides the ITemperatureZones member of the same name. A call through an
        /// ITemperatureZones reference binds to the base member.
        /// </summary>
        new void Refresh();

        new void LoadAllCalibrationSetpoints();

        new void ApplyAllCalibrationSetpoints();

        void TurnOffAllHeaters();

        #endregion Methods
    }
}
