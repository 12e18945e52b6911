 
/*
 * Exposes the CTS loop flush output state; IValves5 extends it.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IAnalogOuts5
    {
        bool CtsLoopFlush { get; }
    }
}
