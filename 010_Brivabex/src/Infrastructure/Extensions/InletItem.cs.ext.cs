/*
 * Refreshes the cached type flags on an inlet from its Type, so flag-based checks on inlet
 * collections see current values.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Inlet;

namespace Brivabex.Infrastructure.Extensions
{
    public static class InletItemExtensions
    {
        #region Public Methods

        public static void UpdateInletTypeFlags(this InletItem inletItem)
        {
            // A null item is ignored rather than throwing.
            if (inletItem == null)
                return;

            // Each flag is recomputed from Type, so call this after every change to Type or the
            // flags go stale.
            inletItem.IsTower = InletTypesExtensions.IsTower(inletItem.Type);
            inletItem.Is7016D = InletTypesExtensions.Is7016D(inletItem.Type);
            inletItem.Is7032 = InletTypesExtensions.Is7032(inletItem.Type);
            inletItem.Is7650 = InletTypesExtensions.Is7650(inletItem.Type);
            inletItem.Is7410 = InletTypesExtensions.Is7410(inletItem.Type);
        }

        #endregion Public Methods
    }
}
