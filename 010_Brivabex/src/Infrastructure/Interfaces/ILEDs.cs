/*
 * Read-only indicator states for preconcentrating and pressurizing, as booleans.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface ILEDs
    {
        bool Preconcentrating { get; }
        bool Pressurizing { get; }
    }
}
