/*
 * Read-only aux start flags, one each for A and B, as booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IAuxStart
    {
        bool AuxStartA { get; }
        bool AuxStartB { get; }
    }
}
