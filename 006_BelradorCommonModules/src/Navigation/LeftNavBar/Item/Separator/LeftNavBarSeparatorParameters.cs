/*
 * Describes a separator entry: its type is Separator, its header is blank, and it can have parent
 * ids, an index and optionally a hide-behaviour monitor. SetContainerId links it to a container.
 * CreateLeftNavBarItem builds a LeftNavBarSeparator around this same object. The item therefore
 * reads ContainerId and IsChild live, so the link can be set before or after the item is created.
 */
using System;
using System.Collections.Generic;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Separator
{
    public sealed class LeftNavBarSeparatorParameters : LeftNavBarItemParametersBase, ILeftNavBarSeparatorParameters, ILeftNavChild
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region constructor
        public LeftNavBarSeparatorParameters(IEnumerable<Guid> navigationParentIds, int index)
            :
                base(LeftNavItemType.Separator, navigationParentIds, index, string.Empty, null)
        {

        }

        /// <summary>
        /// Same as the first constructor, but passes a hide-behaviour monitor to the base, which
        /// takes a different parameter list in this case.
        /// </summary>
        public LeftNavBarSeparatorParameters(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor)
            :
                base(LeftNavItemType.Separator, navigationParentIds, index, string.Empty, hideBehaviorMonitor, null)
        {
            
        }
        #endregion

        #region public methods
        /// <summary>
        /// ContainerId and IsChild are only ever set together, here. Until this runs, both keep
        /// their default values and the separator counts as a top-level entry.
        /// </summary>
        public void SetContainerId(Guid id)
        {
            ContainerId = id;
            IsChild = true;
        }
        #endregion

        //*************************************************************************
        //Properties and Fields
        //*************************************************************************

        public Guid ContainerId { get; private set; }

        public bool IsChild { get; private set; }

        public override LeftNavBarItemBase CreateLeftNavBarItem(Prism.Events.IEventAggregator eventAggregator)
        {
            // The parameters object itself is passed, not a copy of its values.
            return new LeftNavBarSeparator(eventAggregator, this);
        }
    }
}
