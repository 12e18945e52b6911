
/*
 * Exposes read-only on/off output states; IValves6 extends it with more valves.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IAnalogOuts6
    {
        bool M1BakeOut { get; }
        bool M1DesorbIn { get; }
        bool M2DesorbIn { get; }
        bool An4Out { get; }
        bool An5Out { get; }
    }
}
