using Belrador.SL2.Interfaces.Services;
using Belrador.SL2.Services;
 
namespace Brivabex.Infrastructure.Interfaces
{
    /// <summary>
    /// Inherited by IValves5.
    /// </summary>
    internal interface IAnalogOuts5
    {
        bool CtsLoopFlush { get; }
    }
}
