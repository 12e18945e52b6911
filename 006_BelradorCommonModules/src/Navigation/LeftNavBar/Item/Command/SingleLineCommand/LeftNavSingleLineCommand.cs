/*
 * Pairs a command item with the parameters for a one-line header. The parameters fix the type to
 * SingleLineCommand and never forward a second header line. CreateLeftNavBarItem builds the item
 * over this parameters object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SingleLineCommand
{
  public sealed class LeftNavSingleLineCommand : LeftNavCommandBase
  {
    public LeftNavSingleLineCommand(IEventAggregator eventAggregator, ILeftNavCommandParameters parameters) : base(eventAggregator, parameters)
    {
    }
  }

  public sealed class LeftNavSingleLineCommandParameters : LeftNavCommandParametersBase
  {
    /// <summary>
    /// headerLine2 is not forwarded, so the base keeps its default of null.
    /// </summary>
    public LeftNavSingleLineCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1, object commandParameter = null, bool hideOnCommandDisable = false) :
      base(LeftNavItemType.SingleLineCommand, navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable)
    {
    }

    public LeftNavSingleLineCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false) :
      base(LeftNavItemType.SingleLineCommand, navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable)
    {
    }

    /// <summary>
    /// The new item shares this instance as its parameters, so its command, header and parent ids
    /// are read from here.
    /// </summary>
    public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator)
    {
      return new LeftNavSingleLineCommand(eventAggregator, this);
    }
  }
}
