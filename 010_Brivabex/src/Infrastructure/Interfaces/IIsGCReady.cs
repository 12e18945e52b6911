/*
 * Read-only GC ready flags, one each for A and B, as booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IIsGCReady
    {
        bool IsGCReadyA { get; }
        bool IsGCReadyB { get; }
    }
}
