/*
 * Read-only GC start flags, one each for A and B, as booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IGCStart
    {
        bool GCStartA { get; }
        bool GCStartB { get; }
    }
}
