/*
 * Decides whether this display is shown by watching a ConfigurationSub it shares with other view
 * models. The internal constructor stores that configuration and the shared DisplayViewModel,
 * hooks the configuration's PropertyChanged, and computes IsVisible once. After that, each change
 * of E7200Value recomputes IsVisible. Disposing detaches the handler and then disposes both
 * objects it was handed.
 */
using System;
using System.ComponentModel;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Brivabex.Models.Instruments;

namespace Brivabex.Modules.Display.ViewModels
{
    public sealed class CtdMptDisplayViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Set only by the internal constructor. SubscribeToEvents and SetIsVisible dereference it
        /// without a check, so they must run after it is assigned.
        /// </summary>
        private readonly ConfigurationSub _Configuration;
        private bool _IsVisible;
        private bool _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Outside design time this builds its own DisplayViewModel but leaves the configuration
        /// null and IsVisible false.
        /// </summary>
        public CtdMptDisplayViewModel()
        {
            if (IsDesignTime) return;
            DisplayViewModel = new DisplayViewModel();
        }

        internal CtdMptDisplayViewModel(IEventAggregator eventAggregator, Instrument instrument, DisplayViewModel displayViewModel, ConfigurationSub configSub) : base(eventAggregator)
        {
            if (IsDesignTime) return;
            DisplayViewModel = displayViewModel;
            _Configuration = configSub;
            // Subscribe first and then compute the starting value, because the handler reacts only
            // to later changes.
            SubscribeToEvents();
            SetIsVisible();
        }

        #endregion

        #region Properties

        public DisplayViewModel DisplayViewModel { get; private set; }

        public bool IsVisible
        {
            get { return _IsVisible; }
            private set { SetProperty(ref _IsVisible, value); }
        }

        #endregion

        #region Methods

        private void SubscribeToEvents()
        {
            _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (_Configuration != null) _Configuration.PropertyChanged -= _Configuration_PropertyChanged;
        }

        private void SetIsVisible()
        {
            // For example, Is7200WithLoop gives true and Is7200Cts gives false.
            IsVisible = _Configuration.E7200Value == E7200Types.Is7200 || _Configuration.E7200Value == E7200Types.Is7200WithLoop;
        }
        #endregion //Methods

        #region Event Handlers

        /// <summary>
        /// Handes the case where the e7200 configuration changes.
        /// </summary>
        /// <param name="sender">
        /// the very object that raised this event.
        /// </param>
        /// <param name="e">
        /// the very args being passed in, which contains infromation about who sent it.
        /// </param>
        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The literal must match the configuration's property name exactly; changes to any
            // other property are ignored.
            if (e.PropertyName == "E7200Value") SetIsVisible();
        }

        #endregion // Event Handlers
        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A second call does nothing because the flag is already set.
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The handler is detached before the configuration is disposed, so no later
                    // change can reach this object.
                    UnsubscribeFromEvents();
                    _Configuration?.Dispose();
                    DisplayViewModel?.Dispose();
                }
                _Disposed = true;
            }
        }
        #endregion
    }
}
