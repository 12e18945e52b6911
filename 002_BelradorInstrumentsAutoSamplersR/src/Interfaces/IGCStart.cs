/*
 * Internal read-only start flags for GC channels A and B.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    internal interface IGCStart
    {
        bool GCStartA { get; }
        bool GCStartB { get; }
    }
}
