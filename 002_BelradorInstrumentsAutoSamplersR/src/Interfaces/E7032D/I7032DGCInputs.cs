/*
 * Read-only ready flags for two GC channels, A and B.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DGCInputs
    {
        bool IsGCReadyA { get; }

        bool IsGCReadyB { get; }
    }
}
