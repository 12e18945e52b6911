
/*
 * Read-only states of four valves, BV1 to BV4, as booleans.
 */
namespace Brivabex.Models.Instruments.E7650
{
    internal interface IValves17
    {
        bool BV1 { get; }
        bool BV2 { get; }
        bool BV3 { get; }
        bool BV4 { get; }
    }
}
