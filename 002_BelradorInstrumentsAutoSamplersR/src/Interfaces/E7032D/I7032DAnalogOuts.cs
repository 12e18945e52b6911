using Belrador.MVVM.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// This file holds interfaces for the E7032D analog outputs.
    /// To use this, call it with "using E7032D";
    /// </summary>
    public interface I7032DAnalogOuts : IAnalogOUtputs
    {
    }
}
