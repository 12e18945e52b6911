/*
 * Adds a command, its parameter and a hide-when-disabled flag to the left-nav item parameters. All
 * three are fixed in the constructor and exposed read-only to the command items. Both constructors
 * forward the header lines and parent ids unchanged. One of them also forwards a hide behavior
 * monitor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base
{
  public abstract class LeftNavCommandParametersBase : LeftNavBarItemParametersBase, ILeftNavCommandParameters
  {
    public LeftNavCommandParametersBase(LeftNavItemType leftNavItemType, IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      object commandParameter = null, bool hideOnCommandDisable = false, string headerLine2 = null) : base(leftNavItemType, navigationParentIds, index, headerLine1, headerLine2)
    {
      Command = command;
      CommandParameter = commandParameter;
      // With the default of false, the command item never subscribes to CanExecuteChanged, and
      // visibility ignores whether the command can execute.
      HideOnCommandDisable = hideOnCommandDisable;
    }

    public LeftNavCommandParametersBase(LeftNavItemType leftNavItemType, IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false, string headerLine2 = null) :
      base(leftNavItemType, navigationParentIds, index, headerLine1, hideBehaviorMonitor, headerLine2)
    {
      Command = command;
      CommandParameter = commandParameter;
      HideOnCommandDisable = hideOnCommandDisable;
    }

    public ICommand Command { get; private set; }
    public object CommandParameter { get; private set; }

    public bool HideOnCommandDisable { get; private set; }
  }
}
