/*
 * One virtual calibrated analog input, which IAnalogIns inherits next to its six physical inputs.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualAnalogIns
    {
        #region Property Block
        ICalibrationSetValue<double> VirtualAnalogIn1 { get; }
        #endregion
    }
}
