/*
 * Keeps a list of OverrideItem copies built from parameter sets, and adds or removes them by value
 * equality rather than by reference. Add wraps each new parameter set in a fresh OverrideItem, and
 * Remove finds the stored item equal to the given parameters and drops it. The single-item Add and
 * Remove take a shared lock. The batch overloads call them one element at a time.
 */
namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Prism.Mvvm;

    public sealed class OverrideCollection : BindableBase
    {
        #region Constructors and Destructors

        public OverrideCollection()
        {
        }

        #endregion

        #region Constants and Fields

        /// <summary>
        /// Held by the single-item Add and Remove so that the membership check and the list change
        /// happen together.
        /// </summary>
        private readonly object _AddRemoveLock = new object();

        #endregion

        #region Public Properties

        public List<OverrideItem> OverrideItems { get; } = new List<OverrideItem>();

        #endregion

        #region Methods

        internal void Add(IOverrideItemParameters overrideItem)
        {
            if (overrideItem == null)
                return;

            lock (this._AddRemoveLock)
            {
                // Contains compares with Equals, so a parameter set equal to a stored item is
                // skipped even when it is a different instance.
                if (this.OverrideItems.Cast<IOverrideItemParameters>().Contains(overrideItem))
                    return;

                var toAdd = new OverrideItem(overrideItem);

                this.OverrideItems.Add(toAdd);
            }
        }

        internal void Clear()
        {
            this.OverrideItems.Clear();
        }

        internal void Add(IEnumerable<IOverrideItemParameters> overrideItems)
        {
            if ((overrideItems == null) || !overrideItems.Any())
                return;

            overrideItems.ToList().ForEach(q => this.Add(q));
        }

        internal void Remove(IOverrideItemParameters overrideItem)
        {
            if (overrideItem == null)
                return;

            lock (this._AddRemoveLock)
            {
                if (!this.OverrideItems.Cast<IOverrideItemParameters>().Contains(overrideItem))
                    return;

                // Contains has already matched by value, so FirstOrDefault picks the stored
                // OverrideItem that equals the argument and not the argument itself.
                var toRemove = this.OverrideItems.Cast<IOverrideItemParameters>().FirstOrDefault(q => q.Equals(overrideItem)) as OverrideItem;

                if (toRemove == null)
                    return;

                this.OverrideItems.Remove(toRemove);
            }
        }

        internal void Remove(IEnumerable<IOverrideItemParameters> overrideItems)
        {
            if ((overrideItems == null) || !overrideItems.Any())
                return;

            overrideItems.ToList().ForEach(q => this.Remove(q));
        }

        #endregion
    }
}
