/*
 * Two virtual byte-valued analog outputs, which IAnalogOuts inherits next to its six physical
 * outputs.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualAnalogOuts
    {
        #region Property Block
        IComponentSetValue<byte> VirtualAnalogOut1 { get; }
        IComponentSetValue<byte> VirtualAnalogOut2 { get; }
        #endregion
    }
}
