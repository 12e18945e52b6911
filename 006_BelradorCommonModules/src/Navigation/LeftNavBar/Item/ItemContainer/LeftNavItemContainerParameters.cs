/*
 * Holds the parameters for a container item that groups child item parameters, and builds a
 * LeftNavBarItemContainer. Children can be set in either constructor or through AddChildren. Each
 * time, every child implementing ILeftNavChild gets this instance's UniqueId as its container id,
 * linking the child to its container. AddChildren replaces the current children rather than
 * appending to them. A command to monitor and a hide flag are also stored, but only stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer
{
  public sealed class LeftNavItemContainerParameters : LeftNavBarItemParametersBase, ILeftNavItemContainerParameters
  {
    public LeftNavItemContainerParameters(IEnumerable<Guid> navigationParentIds, int index, string headerLine1,
      IEnumerable<ILeftNavBarItemParameters> children = null, ICommand commandToMonitorForDisable = null, bool hideOnCommandDisable = false) : base(LeftNavItemType.ItemContainer, navigationParentIds, index, headerLine1)
    {
      Children = children;
      // HasChildren is false for both null and empty input, so no stamping happens in either case.
      HasChildren = children != null && children.Any();
      // UniqueId is already assigned by the base constructor, so it can be used here. Children
      // that do not implement ILeftNavChild are kept but get no container id.
      if (HasChildren) Children.OfType<ILeftNavChild>().ToList().ForEach(child => child.SetContainerId(UniqueId));

      CommandToMonitorForDisable = commandToMonitorForDisable;
      HideOnCommandDisable = hideOnCommandDisable;
    }

    public LeftNavItemContainerParameters(IEnumerable<Guid> navigationParentIds, int index, string headerLine1,
      IHideBehaviorMonitor hideBehaviorMonitor,
      IEnumerable<ILeftNavBarItemParameters> children = null, ICommand commandToMonitorForDisable = null, bool hideOnCommandDisable = false) : base(LeftNavItemType.ItemContainer, navigationParentIds, index, headerLine1, hideBehaviorMonitor)
    {
      Children = children;
      HasChildren = children != null && children.Any();
      if (HasChildren) Children.OfType<ILeftNavChild>().ToList().ForEach(child => child.SetContainerId(UniqueId));

      CommandToMonitorForDisable = commandToMonitorForDisable;
      HideOnCommandDisable = hideOnCommandDisable;
    }

    public IEnumerable<ILeftNavBarItemParameters> Children { get; private set; }
    public ICommand CommandToMonitorForDisable { get; private set; }
    public bool HasChildren { get; private set; }

    public bool HideOnCommandDisable { get; private set; }

    /// <summary>
    /// Replaces the previous set. Example: a container with three children that is given two new
    /// ones ends with exactly those two.
    /// </summary>
    public void AddChildren(IEnumerable<ILeftNavBarItemParameters> children)
    {
      Children = children;
      HasChildren = children != null && children.Any();
      if (HasChildren) Children.OfType<ILeftNavChild>().ToList().ForEach(child => child.SetContainerId(UniqueId));
    }

    public void AddChildren(ILeftNavBarItemParameters child)
    {
      Children = new List<ILeftNavBarItemParameters> {child};
      // A null child still yields a one-element list holding null, but HasChildren is false, so
      // nothing is stamped.
      HasChildren = child != null;
      if (HasChildren) Children.OfType<ILeftNavChild>().ToList().ForEach(q => q.SetContainerId(UniqueId));
    }

    /// <summary>
    /// The container item is built over this instance, so it sees the Children and HasChildren
    /// current at that moment.
    /// </summary>
    public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator)
    {
      return new LeftNavBarItemContainer(eventAggregator, this);
    }
  }
}
