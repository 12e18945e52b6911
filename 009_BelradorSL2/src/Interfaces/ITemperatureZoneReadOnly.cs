/*
 * Read-only zone state: the value, the setpoint and its alias, the heater maximum and power, the
 * safety trip flag and the status text, plus the Gain and Zero calibration items and change
 * notification.
 */
using Belrador.SL2.Models.Base;
using System.ComponentModel;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A read-only view of a TemperatureZone
    /// </summary>
    public interface ITemperatureZoneReadOnly<TValue> : IComponentValue<TValue>, ICalibrationItems, INotifyPropertyChanged
    {
        #region Property Block
        /// <summary>
        /// HeaterMax and HeaterPower are bytes, so each lies between 0 and 255.
        /// </summary>
        byte HeaterMax { get; }
        byte HeaterPower { get; }
        double HeaterPowerPercent { get; }
        bool IsSafetyTripped { get; }
        bool IsSetpointAliasEnabled { get; }
        TValue Setpoint { get; }
        double SetpointAlias { get; }
        string Status { get; }
        #endregion
    }
}
