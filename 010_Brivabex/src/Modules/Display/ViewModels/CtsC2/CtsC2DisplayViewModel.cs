/*
 * Shows or hides a CTS C2 display depending on the E7200 setting held in a ConfigurationSub. The
 * internal constructor takes an existing DisplayViewModel and ConfigurationSub and listens for
 * changes to E7200Value. It also sets IsVisible once right away, so the first state matches the
 * configuration. The design-time constructor builds fresh instances and forces IsVisible to true.
 * Disposal unhooks the handler and then disposes both passed-in objects, so this instance treats
 * them as its own.
 */
using System;
using System.ComponentModel;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Display.ViewModels.CtsC2
{
  public sealed class CtsC2DisplayViewModel : BelradorViewModelBase, IDisposable
  {
    #region Private Fields

    private readonly ConfigurationSub _Configuration;
    private bool _IsVisible;
    private bool _Disposed;

    #endregion Private Fields

    #region Public Constructors

    public CtsC2DisplayViewModel()
        : base(null)
    {
      _Configuration = new ConfigurationSub();
      DisplayViewModel = new DisplayViewModel();
      IsVisible = true;
    }

    #endregion Public Constructors

    #region Internal Constructors

    internal CtsC2DisplayViewModel(IEventAggregator eventAggregator, DisplayViewModel displayViewModel, ConfigurationSub configSub) : base(eventAggregator)
    {
      DisplayViewModel = displayViewModel;
      _Configuration = configSub;
      SubscribeToEvents();
      // configSub must be non-null here, because SetIsVisible dereferences it without the null
      // check the subscribe helpers use.
      SetIsVisible();
    }

    #endregion Internal Constructors

    #region Public Properties

    public DisplayViewModel DisplayViewModel { get; private set; }

    public bool IsVisible
    {
      get { return _IsVisible; }
      private set
      {
        SetProperty(ref _IsVisible, value);
      }
    }

    #endregion Public Properties

    #region Private Methods

    private void SubscribeToEvents()
    {
      if (_Configuration != null) _Configuration.PropertyChanged += _Configuration_PropertyChanged;
    }

    private void UnsubscribeFromEvents()
    {
      if (_Configuration != null) _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
    }

    private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Other configuration properties are ignored, so visibility is recomputed only when
      // E7200Value changes.
      if (e.PropertyName == nameof(ConfigurationSub.E7200Value)) SetIsVisible();
    }

    private void SetIsVisible()
    {
      // True only for Is7200CtsC2; every other E7200Types value hides the display.
      IsVisible = _Configuration.E7200Value == E7200Types.Is7200CtsC2;
    }

    #endregion Private Methods

    #region IDisposable

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// _Disposed makes a second call do nothing, and the handler is removed before the
    /// configuration object is disposed.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!_Disposed)
      {
        if (disposing)
        {
          UnsubscribeFromEvents();
          DisplayViewModel?.Dispose();
          _Configuration?.Dispose();
        }
        _Disposed = true;
      }
    }

    #endregion IDisposable
  }
}
