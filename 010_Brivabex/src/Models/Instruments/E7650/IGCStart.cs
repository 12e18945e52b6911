/*
 * Read-only GC start flags for A and B, in the E7650 namespace.
 */
namespace Brivabex.Models.Instruments.E7650
{
    internal interface IGCStart
    {
        bool GCStartA { get; }
        bool GCStartB { get; }
    }
}
