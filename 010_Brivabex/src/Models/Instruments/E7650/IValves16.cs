
/*
 * Read-only states for the loop, pressurize, sample and IntStd valves, as booleans.
 */
namespace Brivabex.Models.Instruments.E7650
{
    internal interface IValves16
    {
        bool LoopValve { get; }
        bool Pressurize { get; }
        bool Sample { get; }

        bool IntStd { get; }
    }
}
