/*
 * Provides a command item placed inside a container; it adds only ContainerId, read through its
 * parameters.
 */
using System;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SubCommand
{
  public sealed class LeftNavSubCommand : LeftNavCommandBase, ILeftNavSubCommandParameters
  {
    #region Constructors

    public LeftNavSubCommand(IEventAggregator eventAggregator, ILeftNavSubCommandParameters parameters) : base(eventAggregator, parameters)
    {
    }

    #endregion

    #region Public Properties

    public Guid ContainerId
    {
      get { return Parameters.ContainerId; }
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// This narrower cast hides the inherited Parameters property; it holds because the constructor
    /// requires ILeftNavSubCommandParameters.
    /// </summary>
    private ILeftNavSubCommandParameters Parameters
    {
      get { return base.Parameters as ILeftNavSubCommandParameters; }
    }

    #endregion
  }
}
