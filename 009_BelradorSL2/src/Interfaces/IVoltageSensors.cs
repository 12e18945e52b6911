/*
 * Three calibrated, settable voltage sensors, whose property names feed
 * UnicardComponentNames.VoltageSensors.All by reflection.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVoltageSensors
    {
        ICalibrationSetValue<double> VoltageSensor1 { get; }
        ICalibrationSetValue<double> VoltageSensor2 { get; }
        ICalibrationSetValue<double> VoltageSensor3 { get; }
    }
}
