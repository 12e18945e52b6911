/*
 * Pairs a command item with the parameters for a two-line header. The item adds nothing to
 * LeftNavCommandBase. The parameters fix the item type to MultiLineCommand and make headerLine2 a
 * required argument. CreateLeftNavBarItem builds the item over this parameters object.
 */
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.MultiLineCommand
{
  public sealed class LeftNavMultiLineCommand : LeftNavCommandBase
  {
    public LeftNavMultiLineCommand(IEventAggregator eventAggregator, ILeftNavCommandParameters parameters) : base(eventAggregator, parameters)
    {
    }
  }

  public sealed class LeftNavMultiLineCommandParameters : LeftNavCommandParametersBase
  {
    /// <summary>
    /// headerLine2 comes before the optional arguments here but is passed last, because the base
    /// constructor takes it as its trailing optional parameter.
    /// </summary>
    public LeftNavMultiLineCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      string headerLine2, object commandParameter = null, bool hideOnCommandDisable = false) :
      base(LeftNavItemType.MultiLineCommand, navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable, headerLine2)
    {
    }

    public LeftNavMultiLineCommandParameters(IEnumerable<Guid> navigationParentIds, int index, ICommand command, string headerLine1,
      string headerLine2, IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false) :
      base(LeftNavItemType.MultiLineCommand, navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable, headerLine2)
    {
    }

    /// <summary>
    /// The new item shares this instance as its parameters, so its command, header and parent ids
    /// are read from here.
    /// </summary>
    public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator)
    {
      return new LeftNavMultiLineCommand(eventAggregator, this);
    }
  }
}
