namespace Belrador.Common.Modules.Override
{
    using System.Collections.Generic;

    /// <summary>
    /// This interface is intended to be placed on the IOverrideItemParameters interface as an optional interface to reduce the number of interfaces that need to implement it.
    /// Plus, it will be critical to get things started automatically where there was previously some ambiguity on when to call the setter, whether dependency injection or from other code
    /// </summary>
    public interface IParent
    {
        /// <summary>
        /// Replaces this item's children with the given set.
        /// </summary>
        void SetChildren(IEnumerable<IOverrideItemParameters> children);
    }
}
