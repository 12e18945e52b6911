/*
 * Holds the settings for a hide behavior: its type, the ids to match, how ids are matched, and an
 * id name. Subclasses supply CreateSubscriber to turn these settings into a subscriber on an event
 * aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.Common.Modules.HideBehavior.Base
{
    public abstract class HideBehaviorParametersBase<TId> : BindableBase, IHideBehaviorParameters<TId>
    {
        #region Abstract Members

        public abstract IHideBehaviorSubscriber<TId> CreateSubscriber(IEventAggregator eventAggregator);

        #endregion Abstract Members

        #region Constructors

        public HideBehaviorParametersBase(HideBehaviorType hideBehaviorType, IEnumerable<TId> ids, IdMatchBehavior idMatchBehavior, string idName)
        {
            // Rejects a null or empty sequence before any property is set.
            if (ids == null || !ids.Any()) throw new ArgumentException("ids cannot be null or empty", "ids");

            HideBehaviorType = HideBehaviorType;

            Ids = ids;
            IdMatchBehavior = idMatchBehavior;
            IdName = idName;

            HideBehaviorType = hideBehaviorType;
        }

        public HideBehaviorParametersBase(HideBehaviorType hideBehaviorType, TId id, IdMatchBehavior idMatchBehavior, string idName)
        {
            HideBehaviorType = HideBehaviorType;
            // Wraps the single id in a read-only list so that Ids has the same shape from both
            // constructors; the id itself is not checked.
            Ids = new List<TId> { id }.AsReadOnly();
            IdMatchBehavior = idMatchBehavior;
            IdName = idName;

            HideBehaviorType = hideBehaviorType;
        }

        #endregion Constructors

        #region Properties

        public HideBehaviorType HideBehaviorType { get; private set; }
        public IdMatchBehavior IdMatchBehavior { get; private set; }
        public string IdName { get; private set; }

        public IEnumerable<TId> Ids { get; private set; }

        #endregion Properties
    }
}
