/*
 * Read-only GC ready flags for A and B, in the E7650 namespace.
 */
namespace Brivabex.Models.Instruments.E7650
{
    internal interface IIsGCReady
    {
        bool IsGCReadyA { get; }
        bool IsGCReadyB { get; }
    }
}
