/*
 * Temperature zone configuration: the zone kind from TemperatureZoneTypes, calibration and event
 * publishing. Only the zone type has a getter here; the safety and heater settings can only be
 * written, through SafetyConfig and HeaterConfig objects.
 */
using Belrador.SL2.Enums;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    public interface ITemperatureZoneConfig : ICanPublishEvents, ICalibration<double>
    {
        #region Property Block
        TemperatureZoneTypes TemperatureZoneType { get; }
        #endregion

        #region Method Block
        void SetSafetyConfig(SafetyConfig value);
        void SetHeaterConfig(HeaterConfig value);
        void SetTemperatureZoneType(TemperatureZoneTypes value);
        #endregion
    }
}
