
/*
 * Exposes read-only on/off states of CTS valve outputs; IValves4 extends it.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IAnalogOuts4
    {
        bool CtsEvacControlValve { get; }
        bool CtsPressureFillGasValve { get; }
        bool CtsPumpIsoValve { get; }
        bool CtsResIsoValve { get; }
        bool CtsEvacReservoir { get; }
    }
}
