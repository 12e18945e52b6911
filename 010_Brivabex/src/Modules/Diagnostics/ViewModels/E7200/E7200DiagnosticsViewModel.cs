using System;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7200
{
    /// <summary>
    /// Diagnostis e7200 view model.
    /// </summary>
    public class E7200DiagnosticsViewModel : LeftNavViewToggleViewModelBase
    {
        #region Members
        /// <summary>
        /// Instrument.
        /// </summary>
        private readonly Instrument _Instrument;

        /// <summary>
        /// Dispose switch.
        /// </summary>
        private bool _Disposed;

        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7200DiagnosticsViewModel():base()
        {
            // Design-time construction builds the child view models through their parameterless
            // constructors, so none of them touches an instrument.
            InitializeForDesignTime();
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> eventAggregator containing the value of type IEventAggregator </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        /// <param name="configuration"> configuration containing the value of type IConfigurationModel </param>
        internal E7200DiagnosticsViewModel(IEventAggregator eventAggregator, Instrument instrument, IConfigurationModel configuration, MasterCryoTestProcess masterCryoTestProcess) : base(eventAggregator)
        {
            // Checked here because each child view model below receives the same instrument.
            _Instrument = instrument ?? throw new ArgumentNullException("Instrument is null");

            Initialize(configuration, masterCryoTestProcess);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the e7200 rotary valves view model.
        /// </summary>
        /// <value>
        /// The e7200 diagnostics rotary valves view model.
        /// </value>
        public E7200DiagnosticsRotaryValvesViewModel E7200DiagnosticsRotaryValvesViewModel { get; private set; }
        /// <summary>
        /// E7200DiagnosticsHeatersViewModel containing the value of type E7200DiagnosticsHeatersViewModel.
        /// </summary>
        public E7200DiagnosticsHeatersViewModel E7200DiagnosticsHeatersViewModel { get; private set; }
        /// <summary>
        /// E7200DiagnosticsMiscViewModel containing the value of type E7200DiagnosticsMiscViewModel.
        /// </summary>
        public E7200DiagnosticsMiscViewModel E7200DiagnosticsMiscViewModel { get; private set; }
        /// <summary>
        /// E7200DiagnosticsValvesView containing the value of type E7200DiagnosticsValvesViewModel.
        /// </summary>
        public E7200DiagnosticsValvesViewModel E7200DiagnosticsValvesView { get; private set; }

        #endregion
        #region Methods

        #region Initializers
        /// <summary>
        /// Initializer.
        /// </summary>
        private void Initialize(IConfigurationModel configuration, MasterCryoTestProcess masterCryoTestProcess)
        {

            // All four children share this view model's event aggregator and instrument. Only the
            // rotary-valves child takes the configuration, and only the misc child takes the
            // master cryo test process.
            E7200DiagnosticsRotaryValvesViewModel = new E7200DiagnosticsRotaryValvesViewModel(EventAggregator, _Instrument, configuration);

            E7200DiagnosticsHeatersViewModel= new E7200DiagnosticsHeatersViewModel(EventAggregator, _Instrument);

            E7200DiagnosticsValvesView = new E7200DiagnosticsValvesViewModel(EventAggregator, _Instrument);

            E7200DiagnosticsMiscViewModel = new E7200DiagnosticsMiscViewModel(EventAggregator, _Instrument, masterCryoTestProcess);
        }

        /// <summary>
        /// Initializes for design time.
        /// </summary>
        private void InitializeForDesignTime()
        {
            E7200DiagnosticsRotaryValvesViewModel = new E7200DiagnosticsRotaryValvesViewModel();

            E7200DiagnosticsHeatersViewModel = new E7200DiagnosticsHeatersViewModel();

            E7200DiagnosticsValvesView = new E7200DiagnosticsValvesViewModel();

            E7200DiagnosticsMiscViewModel = new E7200DiagnosticsMiscViewModel();
        }
        #endregion
        #region IDisposable

        /// <summary>
        /// Disposes when the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Children are disposed before _Disposed is set and before the base class
                    // runs; the null checks cover a partly built or design-time instance.
                    E7200DiagnosticsHeatersViewModel?.Dispose();
                    E7200DiagnosticsMiscViewModel?.Dispose();
                    E7200DiagnosticsRotaryValvesViewModel?.Dispose();
                    E7200DiagnosticsValvesView?.Dispose();
                }

                _Disposed = true;
            }

            // The base dispose runs on every call, including repeat calls, because it sits outside
            // the _Disposed guard.
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
}
