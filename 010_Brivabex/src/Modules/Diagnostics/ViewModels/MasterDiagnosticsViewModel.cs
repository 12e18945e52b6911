/*
 * Parent view model that builds and owns five device-specific diagnostics view models and exposes
 * them for binding. The internal constructor stores the instrument, configuration and cryo-test
 * process, then Initialize hands each child the parts it needs: the 7200 child gets all four
 * inputs, the 7650 child only the instrument's Instrument7650, the others the aggregator and
 * instrument. The parameterless constructor instead builds every child through its own
 * parameterless constructor for the designer. Dispose disposes all five children.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process;
using Brivabex.Modules.Diagnostics.ViewModels.E7032D;
using Brivabex.Modules.Diagnostics.ViewModels.E7200;
using Brivabex.Modules.Diagnostics.ViewModels.E7650;
using Prism.Events;
using System;

namespace Brivabex.Modules.Diagnostics.ViewModels
{
    public class MasterDiagnosticsViewModel : BelradorViewModelBase, IDisposable
    {
        #region Constructors
        public MasterDiagnosticsViewModel()
        {
            InitializeForDesignTime();
        }
        /// <summary>
        /// The instrument must be non-null here, since Initialize dereferences it for the 7650
        /// child.
        /// </summary>
        internal MasterDiagnosticsViewModel( IEventAggregator eventAggregator, Instrument instrument, IConfigurationModel configuration, MasterCryoTestProcess masterCryoTestProcess)
            : base( eventAggregator )
        {
            // In design mode the fields stay unset and no children are created, so the five
            // properties remain null.
            if (IsDesignTime) return;
            _Instrument = instrument;
            _Configuration = configuration;
            _MasterCryoTestProcess = masterCryoTestProcess;
            Initialize();
        }
        #endregion

        #region Public Properties
        public E7032DDiagnosticsViewModel E7032DDiagnostics
        {
            get;
            private set;
        }

        public E7200DiagnosticsViewModel E7200Diagnostics
        {
            get;
            private set;
        }

        public E7650DiagnosticsViewModel E7650Diagnostics
        {
            get;
            private set;
        }
        public E7016ViewModel E7016Diagnostics
        {
            get;
            private set;
        }

        public E7410ViewModel E7410Diagnostics
        {
            get;
            private set;
        }
        #endregion

        #region Private Methods
        private void Initialize()
        {
            E7016Diagnostics = new E7016ViewModel( base.EventAggregator, _Instrument );
            E7410Diagnostics = new E7410ViewModel( base.EventAggregator, _Instrument );
            E7032DDiagnostics = new E7032DDiagnosticsViewModel( EventAggregator, _Instrument );
            // Only the 7200 child receives the configuration and cryo-test process.
            E7200Diagnostics = new E7200DiagnosticsViewModel( EventAggregator, _Instrument, _Configuration, _MasterCryoTestProcess );
            E7650Diagnostics = new E7650DiagnosticsViewModel( EventAggregator, _Instrument.Instrument7650 );
        }

        private void InitializeForDesignTime()
        {
            E7016Diagnostics = new E7016ViewModel();
            E7410Diagnostics = new E7410ViewModel();
            E7032DDiagnostics = new E7032DDiagnosticsViewModel();
            E7200Diagnostics = new E7200DiagnosticsViewModel();
            E7650Diagnostics = new E7650DiagnosticsViewModel();
        }

        private readonly Instrument _Instrument;
        private readonly IConfigurationModel _Configuration;
        private readonly MasterCryoTestProcess _MasterCryoTestProcess;
        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// The null-conditional calls cover the design-mode path where no children were built; the
        /// flag makes a second Dispose call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if( !_Disposed )
            {
                if (disposing)
                {
                    E7016Diagnostics?.Dispose();

                    E7032DDiagnostics?.Dispose();

                    E7200Diagnostics?.Dispose();

                    E7410Diagnostics?.Dispose();

                    E7650Diagnostics?.Dispose();
                }

                _Disposed = true;
            }
        }

        private bool _Disposed = false;
        #endregion
    }
}
