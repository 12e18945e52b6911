/*
 * Sets readable display names on a temperature zones view model and keeps one of those names in
 * step with the configuration. Outside design time the constructor creates a ConfigurationSub and
 * a TemperatureZonesViewModel, writes default names for twelve zones, and then listens for
 * E7200Value changes. Each such change stores the new value and relabels the CryoTrap3 zone.
 * Dispose detaches the listener and disposes the zones view model that this object created.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Brivabex.Infrastructure.ViewModels
{
    internal class DisplayNamesViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        private readonly ConfigurationSub _ConfigSub;
        private TemperatureZonesViewModel _TemperatureZonesViewModel;
        private E7200Types _E7200Value;

        #endregion Fields

        #region Constructors

        internal DisplayNamesViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // In design time the constructor returns before any collaborator is created, so
            // _ConfigSub and the zones view model stay null.
            if (IsDesignTime)
                return;

            _ConfigSub = new ConfigurationSub(eventAggregator);
            Initialize();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// The order matters: the zones view model must exist before names are written to it and
        /// before a configuration change can reach SetDisplayNamesByConfigurationType.
        /// </summary>
        private void Initialize()
        {
            _TemperatureZonesViewModel = new TemperatureZonesViewModel(EventAggregator);
            SetDefaultDisplayNames();
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            _ConfigSub.PropertyChanged += _ConfigSub_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            _ConfigSub.PropertyChanged -= _ConfigSub_PropertyChanged;
        }

        /// <summary>
        /// Only E7200Value changes are acted on and every other property name is ignored. The value
        /// is cached in _E7200Value before the relabelling reads it.
        /// </summary>
        private void _ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConfigurationSub.E7200Value))
            {
                _E7200Value = _ConfigSub.E7200Value;
                SetDisplayNamesByConfigurationType();
            }
        }

        /// <summary>
        /// Until the first E7200Value change arrives, CryoTrap3 keeps the "Cryo Trap 3" name set
        /// here.
        /// </summary>
        private void SetDefaultDisplayNames()
        {
            _TemperatureZonesViewModel.SetDisplayName("Trap1", "M1");
            _TemperatureZonesViewModel.SetDisplayName("Trap2", "M2");
            _TemperatureZonesViewModel.SetDisplayName("M1BulkHead", "M1 Bulkhead");
            _TemperatureZonesViewModel.SetDisplayName("M2BulkHead", "M2 Bulkhead");
            _TemperatureZonesViewModel.SetDisplayName("FrontRotary", "Front Rotary");
            _TemperatureZonesViewModel.SetDisplayName("BackRotary", "Back Rotary");
            _TemperatureZonesViewModel.SetDisplayName("GCTransferLine", "GC Transfer Line");
            _TemperatureZonesViewModel.SetDisplayName("SampleTransferLine", "Sample Transfer Line");
            _TemperatureZonesViewModel.SetDisplayName("CryoTrap1", "Cryo Trap 1");
            _TemperatureZonesViewModel.SetDisplayName("CryoTrap2", "Cryo Trap 2");
            _TemperatureZonesViewModel.SetDisplayName("CryoTrap3", "Cryo Trap 3");
            _TemperatureZonesViewModel.SetDisplayName("C2Trap", "C2 Trap");
        }

        /// <summary>
        /// CryoTrap3 is the only zone whose name depends on the configuration. It keeps "Cryo Trap
        /// 3" when the UsesCtsValves extension returns true and is shown as "M3" otherwise.
        /// </summary>
        private void SetDisplayNamesByConfigurationType()
        {
            if (_E7200Value.UsesCtsValves())
            {
                _TemperatureZonesViewModel.SetDisplayName("CryoTrap3", "Cryo Trap 3");
            }
            else
            {
                _TemperatureZonesViewModel.SetDisplayName("CryoTrap3", "M3");
            }
        }

        #endregion Private Methods

        #region IDisposable Support

        private bool _Disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _Disposed flag makes every call after the first do nothing, so the handler is
        /// detached and the zones view model disposed only once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    _TemperatureZonesViewModel?.Dispose();
                }
                _Disposed = true;
            }
        }

        #endregion IDisposable Support
    }
}
