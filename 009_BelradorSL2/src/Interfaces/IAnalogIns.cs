/*
 * Six calibrated, settable analog inputs, plus the virtual one from IVirtualAnalogIns.
 * UnicardComponentNames.AnalogIns.All is built by reflection from these property names, so
 * renaming a property changes that list.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IAnalogIns : IVirtualAnalogIns
    {
        #region Property Block
        ICalibrationSetValue<double> AnalogIn1 { get; }
        ICalibrationSetValue<double> AnalogIn2 { get; }
        ICalibrationSetValue<double> AnalogIn3 { get; }
        ICalibrationSetValue<double> AnalogIn4 { get; }
        ICalibrationSetValue<double> AnalogIn5 { get; }
        ICalibrationSetValue<double> AnalogIn6 { get; }
        #endregion
    }
}
