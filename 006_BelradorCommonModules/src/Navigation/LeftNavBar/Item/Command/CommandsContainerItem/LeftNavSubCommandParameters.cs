/*
 * Defines the parameters for a sub command, which build a LeftNavSubCommand. ContainerId is filled
 * in later through SetContainerId, the call LeftNavItemContainerParameters makes on its
 * ILeftNavChild children. typeOverride lets a caller keep SubCommand or choose another item type.
 * No second header line is forwarded, so it stays at the base default of null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SubCommand;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.CommandsContainerItem
{
  public sealed class LeftNavSubCommandParameters : LeftNavCommandParametersBase, ILeftNavSubCommandParameters
  {
    public LeftNavSubCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1, object commandParameter = null, bool hideOnCommandDisable = false, LeftNavItemType typeOverride = LeftNavItemType.SubCommand) :
      base(typeOverride, navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable)
    {
    }

    public LeftNavSubCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false, LeftNavItemType typeOverride = LeftNavItemType.SubCommand) :
      base(typeOverride, navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable)
    {
    }

    /// <summary>
    /// This stays Guid.Empty until SetContainerId is called.
    /// </summary>
    public Guid ContainerId { get; private set; }

    public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator)
    {
      // The created item reads ContainerId through this same object, so a container id set after
      // creation is still seen by the item.
      return new LeftNavSubCommand(eventAggregator, this);
    }

    /// <summary>
    /// A later call overwrites the earlier id.
    /// </summary>
    public void SetContainerId(Guid id)
    {
      ContainerId = id;
    }
  }
}
