/*
 * One virtual calibrated pressure sensor, which IPressureSensors inherits next to its two physical
 * sensors.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualPressureSensors
    {
        #region Property Block
        ICalibrationSetValue<double> VirtualPressureSensors1 { get; }
        #endregion
    }
}
