/*
 * Provides a left-nav item bound to an ICommand that can also hide itself while the command cannot
 * execute. When HideOnCommandDisable is set, the constructor subscribes to CanExecuteChanged. It
 * hides the item at once if CanExecute(CommandParameter) is already false. A private command flag
 * sits beside the base's parent-state flag. The SetIsVisible override forces false while the
 * command flag is set, then passes the value through the base override, which applies parent-state
 * hiding. The item is therefore shown only when neither reason holds. Dispose removes the
 * CanExecuteChanged handler.
 */
using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.Base
{
  public abstract class LeftNavCommandBase : LeftNavBarItemBase, ILeftNavCommandParameters
  {
    #region Constructors

    public LeftNavCommandBase(IEventAggregator eventAggregator, ILeftNavCommandParameters parameters) : base(eventAggregator, parameters)
    {
      // Without the flag nothing is subscribed, and the command's state never affects visibility.
      if (HideOnCommandDisable) InitializeCommandMonitor();
    }

    #endregion

    #region Public Properties

    public ICommand Command
    {
      get { return Parameters.Command; }
    }

    public object CommandParameter
    {
      get { return Parameters.CommandParameter; }
    }

    public bool HideOnCommandDisable
    {
      get { return Parameters.HideOnCommandDisable; }
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Hides the base property with a narrower cast. This holds because the constructor only
    /// accepts ILeftNavCommandParameters.
    /// </summary>
    protected ILeftNavCommandParameters Parameters
    {
      get { return base.Parameters as ILeftNavCommandParameters; }
    }

    #endregion

    #region Protected Methods

    protected override void OnIsVisibleChanged()
    {
    }

    /// <summary>
    /// Example: with the command disabled, SetIsVisible(true) becomes false here. With the command
    /// enabled it still reaches the parent-state check in LeftNavBarItemBase.
    /// </summary>
    protected override void SetIsVisible(bool value)
    {
      var newValue = value;
      if (_IsHiddenDueToCommandDisabled) newValue = false;
      base.SetIsVisible(newValue);
    }

    #endregion

    #region Private Properties

    private bool _Disposed;
    private bool _IsHiddenDueToCommandDisabled;

    #endregion

    #region Private Methods

    private void Command_CanExecuteChanged(object sender, EventArgs e)
    {
      // CanExecute is asked with CommandParameter, so a command whose answer depends on its
      // parameter is judged with it.
      if (Command.CanExecute(CommandParameter))
        ShowButtonDueToCommandDisable();
      else
        HideButtonDueToCommandDisable();
    }

    private void HideButtonDueToCommandDisable()
    {
      // The flag is set first so the SetIsVisible override keeps the item hidden against later
      // show requests.
      _IsHiddenDueToCommandDisabled = true;

      if (!IsVisible) return;

      SetIsVisible(false);
    }

    private void InitializeCommandMonitor()
    {
      SubscribeToCommandCanExecuteChanged();

      if (!Command.CanExecute(CommandParameter))
        HideButtonDueToCommandDisable();
    }
    
    private void ShowButtonDueToCommandDisable()
    {
      // The flag is cleared first; otherwise the override would force the show request back to
      // false. The item may still stay hidden if the parent state hides it.
      _IsHiddenDueToCommandDisabled = false;

      if (IsVisible) return;

      SetIsVisible(true);
    }
    
    private void SubscribeToCommandCanExecuteChanged()
    {
      if (Command != null)
        Command.CanExecuteChanged += Command_CanExecuteChanged;
    }


    private void UnsubscribeFromCommandCanExecuteChanged()
    {
      if (Command != null)
        Command.CanExecuteChanged -= Command_CanExecuteChanged;
    }

    #endregion

    #region Disposing

    protected override void Dispose(bool disposing)
    {
      // The guard makes repeated Dispose calls unsubscribe and dispose the base only once.
      if (_Disposed) return;

      if (disposing)
      {
        // Free your managed resources here.
        UnsubscribeFromCommandCanExecuteChanged();
      }

      base.Dispose(disposing);

      _Disposed = true;
    }

    #endregion
  }
}
