/*
 * Describes a spacer entry: its type is Spacer, its header is blank, and it has parent ids, an
 * index and optionally a hide-behaviour monitor. The map or container calls CreateLeftNavBarItem
 * to turn these parameters into a LeftNavBarSpacer, which wraps this object. The marker interface
 * below adds no members; it only lets the spacer item and its parameters be told apart by type.
 */
using System;
using System.Collections.Generic;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Spacer
{
    public sealed class LeftNavBarSpacerParameters : LeftNavBarItemParametersBase, ILeftNavBarSpacerParameters
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region constructor
        public LeftNavBarSpacerParameters(IEnumerable<Guid> navigationParentIds, int index)
            :
                base(LeftNavItemType.Spacer, navigationParentIds, index, string.Empty, null)
        {

        }

        /// <summary>
        /// Same as the first constructor, but passes a hide-behaviour monitor to the base, which
        /// takes a different parameter list in this case.
        /// </summary>
        public LeftNavBarSpacerParameters(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor)
            :
                base(LeftNavItemType.Spacer, navigationParentIds, index, string.Empty, hideBehaviorMonitor, null)
        {
            
        }
        #endregion

        //*************************************************************************
        //Properties and Fields
        //*************************************************************************

        public override LeftNavBarItemBase CreateLeftNavBarItem(Prism.Events.IEventAggregator eventAggregator)
        {
            // The spacer reads everything it needs from this object through the base item.
            return new LeftNavBarSpacer(eventAggregator, this);
        }
    }

    /// <summary>
    /// A blank gap in the left bar.
    /// </summary>
    public interface ILeftNavBarSpacerParameters : ILeftNavBarItemParameters
    {
    }
}
