/*
 * Read-only aux ready flags, one each for A and B, as booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IIsAuxReady
    {
        bool IsAuxReadyA { get; }
        bool IsAuxReadyB { get; }
    }
}
