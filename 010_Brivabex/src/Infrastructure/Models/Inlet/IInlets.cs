/*
 * Holds four inlet slots and summary flags that report whether any inlet is of a given kind, such
 * as a 7650, a tower or a 7032. ShallowClone returns another IInlets.
 */
namespace Brivabex.Infrastructure.Models.Inlet
{
    public interface IInlets
    {
        IInletItem Inlet1 { get; }
        IInletItem Inlet2 { get; }
        IInletItem Inlet3 { get; }
        IInletItem Inlet4 { get; }

        bool IsAnyInletA7650 { get; }
        bool IsAnyInletATower { get; }
        bool IsAnyInletA7410 { get; }
        bool IsAnyInletATowerOr7032 { get; }
        bool IsAnyInletA7032 { get; }
        bool IsAnyInletA7032D { get; }

        IInlets ShallowClone();
    }
}
