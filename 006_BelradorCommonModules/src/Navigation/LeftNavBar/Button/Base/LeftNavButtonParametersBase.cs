/*
 * Carries a left navigation button's constructor inputs: item type, navigation parent ids, target
 * view, index, headers, optional group, toggle permission and default selection. The shared inputs
 * go to LeftNavBarItemParametersBase. The two constructors differ only in passing an
 * IHideBehaviorMonitor. LeftNavButtonBase reads CanToggle and HasGroup to decide whether the last
 * selected button may be deselected, and IsSelectedByDefault to seed its remembered selection.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base
{
    using System;
    using System.Collections.Generic;
    using Belrador.Common.Modules.HideBehavior;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
    using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

    public abstract class LeftNavButtonParametersBase<TView>
        :
        LeftNavBarItemParametersBase
        , ILeftNavButtonParameters<TView>
    {
        /// <summary>
        /// The optional trailing arguments default to no group, no toggling, no second header line
        /// and not selected by default.
        /// </summary>
        public LeftNavButtonParametersBase(
            LeftNavItemType leftNavItemType,
            IEnumerable<Guid> navigationParentIds,
            TView navigatesTo,
            int index,
            string headerLine1,
            Guid? groupId = null,
            bool canToggle = false,
            string headerLine2 = null,
            bool isSelectedByDefault = false)
            : base(
                   leftNavItemType,
                   navigationParentIds,
                   index,
                   headerLine1,
                   headerLine2)
        {
            NavigatesTo = navigatesTo;

            // Example: a null groupId gives GroupId the default Guid and HasGroup false, while any
            // supplied Guid sets GroupId and makes HasGroup true. HasGroup, not GroupId, tells the
            // two cases apart.
            GroupId = groupId ?? default;
            HasGroup = groupId != null;

            CanToggle = canToggle;

            IsSelectedByDefault = isSelectedByDefault;
        }

        public LeftNavButtonParametersBase(
            LeftNavItemType leftNavItemType,
            IEnumerable<Guid> navigationParentIds,
            TView navigatesTo,
            int index,
            string headerLine1,
            IHideBehaviorMonitor hideBehaviorMonitor,
            Guid? groupId = null,
            bool canToggle = false,
            string headerLine2 = null,
            bool isSelectedByDefault = false)
            : base(
                   leftNavItemType,
                   navigationParentIds,
                   index,
                   headerLine1,
                   hideBehaviorMonitor,
                   headerLine2)
        {
            NavigatesTo = navigatesTo;

            GroupId = groupId ?? default;
            HasGroup = groupId != null;

            CanToggle = canToggle;

            IsSelectedByDefault = isSelectedByDefault;
        }

        /// <summary>
        /// When false, the default, a grouped button cannot be turned off while it is the only
        /// selected one; when true it may be cleared.
        /// </summary>
        public bool CanToggle
        {
            get;
            private set;
        }

        public Guid GroupId
        {
            get;
            private set;
        }

        public bool HasGroup
        {
            get;
            private set;
        }

        public bool IsSelectedByDefault
        {
            get;
            private set;
        }

        public TView NavigatesTo
        {
            get;
            private set;
        }
    }
}
