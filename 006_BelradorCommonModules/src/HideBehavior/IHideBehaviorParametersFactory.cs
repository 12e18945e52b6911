/*
 * Chooses the parameters type: overloads without a filter give unfiltered parameters and those
 * with one give filtered parameters, which later decides which subscriber HideBehaviorMonitor
 * creates.
 */
using System.Collections.Generic;

namespace Belrador.Common.Modules.HideBehavior
{
    internal static class IHideBehaviorParametersFactory
    {   
        internal static IHideBehaviorParameters<TId> Create<TId>(TId id, IdMatchBehavior idMatchBehavior, string propertyName)
        {
            // A single id goes through the list constructor as a one-element read-only list, so
            // single and multi id monitors test membership the same way.
            return new Unfiltered.HideBehaviorUnfilteredParameters<TId>(new List<TId>() { id }.AsReadOnly(), idMatchBehavior, propertyName);
        }

        internal static IHideBehaviorParameters<TId> Create<TId>(IEnumerable<TId> ids, IdMatchBehavior idMatchBehavior, string propertyName)
        {
            return new Unfiltered.HideBehaviorUnfilteredParameters<TId>(ids, idMatchBehavior, propertyName);
        }

        internal static IHideBehaviorParameters<TId> Create<TId, TFilter>(TId id, IdMatchBehavior idMatchBehavior, string propertyName, TFilter idFilter)
        {
            return new Filtered.HideBehaviorFilteredParameters<TId, TFilter>(new List<TId>() { id }.AsReadOnly(), idMatchBehavior, propertyName, idFilter);
        }

        internal static IHideBehaviorParameters<TId> Create<TId, TFilter>(IEnumerable<TId> ids, IdMatchBehavior idMatchBehavior, string propertyName, TFilter idFilter)
        {
            return new Filtered.HideBehaviorFilteredParameters<TId, TFilter>(ids, idMatchBehavior, propertyName, idFilter);
        }
    }
}
