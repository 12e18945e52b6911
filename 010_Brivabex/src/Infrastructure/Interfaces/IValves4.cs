
/*
 * Adds four valve states to the five IAnalogOuts4 members, so an implementer supplies nine
 * booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IValves4 : IAnalogOuts4
    {
        bool ResIsoValve { get; }
        bool PumpIsoValve { get; }
        bool InjectGas { get; }
        bool Unused4v4 { get; }
    }
}
