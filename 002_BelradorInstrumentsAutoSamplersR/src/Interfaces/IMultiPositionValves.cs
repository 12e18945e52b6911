/*
 * Reports the first multi-position valve's position as an integer.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    internal interface IMultiPositionValves
    {
        int MultiPositionValve1 { get; }
    }
}
