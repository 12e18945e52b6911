/*
 * A single byte output, MFC1, whose range is 0 to 255.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    internal interface IAnalogOuts
    {
        byte MFC1 { get; }
    }
}
