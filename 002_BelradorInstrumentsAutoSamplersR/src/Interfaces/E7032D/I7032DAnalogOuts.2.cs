/*
 * Reports the GC split valve output as a single read-only boolean.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DAnalogOuts
    {
        bool GCSplitValve { get; }
    }
}
