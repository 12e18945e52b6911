/*
 * Answers whether any inlet in a collection is of a given kind. Each method scans the sequence
 * with LINQ Any and stops at the first match, so an empty collection gives false and a null one
 * throws.
 */
using System.Collections.Generic;
using System.Linq;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Inlet;

namespace Brivabex.Infrastructure.Extensions
{
    public static class IInletsExtensions
    {
        #region Public Methods

        public static bool GetIsAnyInletA7410(this IEnumerable<IInletItem> inletItems)
        {
            // Checks the Type value directly, while the tower, 7650 and 7032 checks read flag
            // properties that must already match Type.
            return inletItems.Any(inlet => inlet.Type == InletTypes.E7410);
        }

        public static bool GetIsAnyInletA7650(this IEnumerable<IInletItem> inletItems)
        {
            return inletItems.Any(inlet => inlet.Is7650);
        }

        public static bool GetIsAnyInletATower(this IEnumerable<IInletItem> inletItems)
        {
            return inletItems.Any(inlet => inlet.IsTower);
        }

        public static bool GetIsAnyInletATowerOr7032(this IEnumerable<IInletItem> inletItems)
        {
            // A tower found first ends the scan; otherwise the collection is walked a second time
            // for the 7032 check.
            if (inletItems.GetIsAnyInletATower())
                return true;
            else
                return inletItems.GetIsAnyInletA7032();
        }

        public static bool GetIsAnyInletA7032(this IEnumerable<IInletItem> inletItems)
        {
            return inletItems.Any(inlet => inlet.Is7032);
        }

        public static bool GetIsAnyInletA7032D(this IEnumerable<IInletItem> inletItems)
        {
            return inletItems.Any(inlet => inlet.Type == InletTypes.E7032D);
        }

        #endregion Public Methods
    }
}
