/*
 * Kinds a temperature zone can take, set through ITemperatureZoneConfig.SetTemperatureZoneType.
 */
namespace Belrador.SL2.Enums
{
    public enum TemperatureZoneTypes
    {
        #region Property Block
        Heater,
        Cryo,
        Valve,
        Pid,
        Ambient,
        Temperature
        #endregion
    }
}
