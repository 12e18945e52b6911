/*
 * Commands for one temperature zone: set the setpoint, heater maximum and power offset; enable or
 * disable a setpoint alias; turn off or shut down the heater; reset safety; and query the status
 * and the heating or cooling state.
 */
using Belrador.MVVM.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    public interface ITemperatureZoneController<TValue> : IComponentSetValue<TValue>, IRefreshable
    {
        #region Property Block
        string DebugStatus { get; }
        int HeaterPowerOffset { get; }
        #endregion

        #region Method Block
        void SetHeaterPowerOffset(int value);
        void DisableSetpointAlias();
        void EnableSetpointAlias();
        string GetStatus();
        string GetStatus(string prefix);
        bool IsCooling(double offset = 0);
        bool IsHeating(double offset = 0);
        bool IsWithinSetpointRange(double absoluteWindow, bool inclusive = true);
        /// <summary>
        /// This overload takes explicit min and max bounds, where the other takes a single absolute
        /// window; both checks are inclusive unless inclusive is passed as false.
        /// </summary>
        bool IsWithinSetpointRange(double min, double max, bool inclusive = true);
        void ResetSafety();
        bool SetHeaterMax(byte value);
        bool SetSetpoint(TValue value);
        /// <summary>
        /// The heaterMax argument is a byte (0 to 255), the same type as the zone's HeaterMax.
        /// </summary>
        bool SetSetpoint(TValue value, byte heaterMax);
        bool SetSetpointAlias(double value);
        void ShutDownHeater();
        void TurnOffHeater(double setpoint = 0);
        #endregion
    }
}
