
/*
 * Adds four valve and fan states to IAnalogOuts5, giving implementers five booleans in all.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IValves5 : IAnalogOuts5
    {
        bool EvacControlValve { get; }
        bool PressureFillGasValve { get; }
        bool C2McctsFan { get; }
        bool MasterCryoValve { get; }
    }
}
