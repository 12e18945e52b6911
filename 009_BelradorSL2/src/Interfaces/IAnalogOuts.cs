/*
 * Six byte-valued analog outputs, plus the two virtual ones from IVirtualAnalogOuts.
 * UnicardComponentNames.AnalogOuts.All reads these property names by reflection, so the two must
 * be kept in step.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IAnalogOuts : IVirtualAnalogOuts
    {
        #region Property Block
        IComponentSetValue<byte> AnalogOut1 { get; }
        IComponentSetValue<byte> AnalogOut2 { get; }
        IComponentSetValue<byte> AnalogOut3 { get; }
        IComponentSetValue<byte> AnalogOut4 { get; }
        IComponentSetValue<byte> AnalogOut5 { get; }
        IComponentSetValue<byte> AnalogOut6 { get; }
        #endregion
    }
}
