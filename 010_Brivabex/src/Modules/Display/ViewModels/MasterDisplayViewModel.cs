/*
 * Builds and owns the display view models for one instrument. The internal constructor wraps the
 * configuration model in a single ConfigurationSub and creates one DisplayViewModel. It hands both
 * of them to the CTD/MPT, CTS and CTS C2 display view models, so all of them read the same
 * configuration and display state. Dispose releases the three children first and then the
 * DisplayViewModel.
 */
using System;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Diagnostics.ViewModels;
using Brivabex.Modules.Display.ViewModels.CtsC2;
using Brivabex.Modules.Configuration.Models;
using Prism.Events;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Models.Instruments;

namespace Brivabex.Modules.Display.ViewModels
{
    /// <summary>
    /// View model to manage dimmed states on DisplayViews
    /// </summary>
    public sealed class MasterDisplayViewModel : BelradorViewModelBase, IDisposable
    {
        #region FIELDS

        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool _Disposed;
        #endregion

        #region Constructors

        /// <summary>
        /// Design Time Constructor
        /// </summary>
        public MasterDisplayViewModel()
        {
            // This constructor creates nothing, so all four properties stay null; the
            // null-conditional calls in Dispose allow for that.
            if (IsDesignTime) { }
        }

        internal MasterDisplayViewModel(IEventAggregator eventAggregator, Instrument instrument,
            IConfigurationModel configuration, MasterDiagnosticsViewModel masterDiagnostics) : base(eventAggregator)
        {
            // One ConfigurationSub is shared by every child, so a single change of E7200Value
            // updates the visibility of each display at once.
            var configSub = new ConfigurationSub(eventAggregator, configuration);
            // The DisplayViewModel is created before the children because each child receives it
            // in its constructor.
            DisplayViewModel = new DisplayViewModel(eventAggregator, instrument, configSub, masterDiagnostics);
            CtdMptDisplayViewModel = new CtdMptDisplayViewModel(eventAggregator, instrument, DisplayViewModel, configSub);
            CtsDisplayViewModel = new CtsDisplayViewModel(eventAggregator, DisplayViewModel, configSub);
            CtsC2DisplayViewModel = new CtsC2DisplayViewModel(eventAggregator, DisplayViewModel, configSub);
        }

        #endregion //Constructors

        #region Properties

        public CtdMptDisplayViewModel CtdMptDisplayViewModel { get; private set; }

        public CtsC2DisplayViewModel CtsC2DisplayViewModel { get; private set; }

        public CtsDisplayViewModel CtsDisplayViewModel { get; private set; }

        public DisplayViewModel DisplayViewModel { get; private set; }

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The children are disposed before the DisplayViewModel they were given.
                    CtdMptDisplayViewModel?.Dispose();
                    CtsDisplayViewModel?.Dispose();
                    CtsC2DisplayViewModel?.Dispose();
                    DisplayViewModel?.Dispose();
                }
                _Disposed = true;
            }
        }

        #endregion
    }
}
