/*
 * Two calibrated, settable pressure sensors plus the inherited virtual one. The property names
 * PressureSensors1 and PressureSensors2 match the strings held in
 * UnicardComponentNames.PressureSensors.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IPressureSensors : IVirtualPressureSensors
    {
        #region Property Block
        ICalibrationSetValue<double> PressureSensors1 { get; }
        ICalibrationSetValue<double> PressureSensors2 { get; }
        #endregion
    }
}
