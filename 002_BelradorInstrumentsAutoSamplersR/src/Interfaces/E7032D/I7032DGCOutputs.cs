/*
 * Read-only start output states for GC channels A and B.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DGCOutputs
    {
        bool GCStartA { get; }

        bool GCStartB { get; }
    }
}
