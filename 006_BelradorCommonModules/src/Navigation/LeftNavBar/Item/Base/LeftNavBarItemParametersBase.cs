/*
 * Serves as the base for left-nav item parameter objects, which carry an item's settings and also
 * act as the factory that builds the item. Both constructors fix the bar type to LeftNav and draw
 * a fresh id from GlobalGuidPool for each instance. They differ only in whether a hide behavior
 * monitor is passed to the base. Subclasses implement CreateLeftNavBarItem to build the matching
 * item, which then reads its settings back through this parameters object.
 */
using System;
using System.Collections.Generic;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
  public abstract class LeftNavBarItemParametersBase : NavBarItemParametersBase, ILeftNavBarItemParameters, ILeftNavBarItemFactory
  {
    public LeftNavBarItemParametersBase(LeftNavItemType leftNavItemType, IEnumerable<Guid> navigationParentIds, int index, string headerLine1, string headerLine2 = null) :
      base(Navigation.Enums.NavBarType.LeftNav, GlobalGuidPool.Instance.GetNextUniqueGuid(), index, headerLine1, headerLine2)
    {
      LeftNavItemType = leftNavItemType;
      // The parent id collection is stored as given, without a null or empty check.
      // SetNavigationParents on the item applies that check to the parent buttons.
      NavigationParentIds = navigationParentIds;
    }

    public LeftNavBarItemParametersBase(LeftNavItemType leftNavItemType, IEnumerable<Guid> navigationParentIds, int index, string headerLine1,
      IHideBehaviorMonitor hideBehaviorMonitor, string headerLine2 = null) : base(Navigation.Enums.NavBarType.LeftNav, GlobalGuidPool.Instance.GetNextUniqueGuid(), index,
      headerLine1, hideBehaviorMonitor, headerLine2)
    {
      LeftNavItemType = leftNavItemType;
      NavigationParentIds = navigationParentIds;
    }

    // The factory pattern implementation is client driven, each factory must override this method to produce their instance.
    public abstract LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator);

    public LeftNavItemType LeftNavItemType { get; private set; }
    public IEnumerable<Guid> NavigationParentIds { get; private set; }
  }
}
