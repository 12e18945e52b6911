/*
 * Describes one inlet by its position and type, with flags for the tower and model checks.
 * ShallowClone returns another IInletItem.
 */
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Models.Inlet
{
    public interface IInletItem
    {
        InletPositionTypes Position { get; }
        InletTypes Type { get; }

        bool IsTower { get; }

        bool Is7016D { get; }
        bool Is7032 { get; }
        bool Is7650 { get; }
        bool Is7410 { get; }
        bool Is7032D { get; }

        IInletItem ShallowClone();
    }
}
