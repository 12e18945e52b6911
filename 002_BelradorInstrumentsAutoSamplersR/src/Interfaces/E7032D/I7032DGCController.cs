/*
 * Combines the GC ready inputs, start outputs and refresh with commands to start and stop the GC.
 */
using Belrador.MVVM.Models;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DGCController : I7032DGCInputs, I7032DGCOutputs, IRefreshable
    {
        void StartGC();

        void StopGC();
    }
}
