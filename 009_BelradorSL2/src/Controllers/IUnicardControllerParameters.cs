/*
 * Construction parameters for a Unicard controller: the shared Unicard parameters plus a COM port
 * number, a test-mode flag and the GC configuration.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;

namespace Belrador.SL2.Controllers
{
    public interface IUnicardControllerParameters : IUnicardParameters
    {
        #region Property Block
        byte Comport { get; }
        bool IsTestMode { get; }

        IGCConfiguration GCConfiguration { get; }
        #endregion
    }
}
