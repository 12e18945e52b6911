
/*
 * Adds four states to the five IAnalogOuts6 outputs, nine booleans in total.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IValves6 : IAnalogOuts6
    {
        bool GCSplitValve { get; }
        bool EvacReservoir { get; }
        bool Unused6v3 { get; }
        bool C2Fan { get; }
    }
}
