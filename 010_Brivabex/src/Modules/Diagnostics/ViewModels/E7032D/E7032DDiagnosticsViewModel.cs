/*
 * Groups the four 7032D diagnostics panels (LEDs, position, temperature zones and valves) under
 * one left-navigation view model. At run time each panel is built with the shared event aggregator
 * and the same Instrument, so all four work on the same hardware model. The designer gets panels
 * built with their parameterless constructors instead. Dispose disposes the four panels once.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Brivabex.Models.Instruments;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    public class E7032DDiagnosticsViewModel : LeftNavViewToggleViewModelBase
    {
        #region Fields

        private readonly Instrument _Instrument;
        private bool _Disposed;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// InitializeForDesignTime runs before the IsDesignTime check, so the four panel properties
        /// are set in the designer and also when this constructor is used at run time.
        /// </summary>
        public E7032DDiagnosticsViewModel()
        {
            InitializeForDesignTime();
            if (IsDesignTime)
            { return; }
        }

        /// <summary>
        /// The base constructor receives the aggregator first, so the EventAggregator property that
        /// Initialize reads is already set.
        /// </summary>
        internal E7032DDiagnosticsViewModel(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator)
        {
            if (IsDesignTime)
            { return; }
            _Instrument = instrument;
            Initialize();
        }

        #endregion Constructor

        #region Properties

        public E7032DDiagnosticsPositionViewModel Position { get; private set; }

        public E7032DDiagnosticsLEDsViewModel LEDs { get; private set; }

        public E7032DDiagnosticsTemperatureZonesViewModel DiagnosticsTemperatureZones { get; private set; }

        public E7032DDiagnosticsValvesViewModel DiagnosticsValves { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// _Instrument must be assigned before this runs, since every panel is given it.
        /// </summary>
        private void Initialize()
        {
            LEDs = new E7032DDiagnosticsLEDsViewModel(EventAggregator, _Instrument);
            Position = new E7032DDiagnosticsPositionViewModel(EventAggregator, _Instrument);
            DiagnosticsTemperatureZones = new E7032DDiagnosticsTemperatureZonesViewModel(EventAggregator, _Instrument);
            DiagnosticsValves = new E7032DDiagnosticsValvesViewModel(EventAggregator, _Instrument);
        }

        private void InitializeForDesignTime()
        {
            LEDs = new E7032DDiagnosticsLEDsViewModel();
            Position = new E7032DDiagnosticsPositionViewModel();
            DiagnosticsTemperatureZones = new E7032DDiagnosticsTemperatureZonesViewModel();
            DiagnosticsValves = new E7032DDiagnosticsValvesViewModel();
        }

        /// <summary>
        /// The null-conditional calls cover a design-time instance where the panels exist but hold
        /// nothing to release. _Disposed keeps them from being disposed twice, while base.Dispose
        /// runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    LEDs?.Dispose();
                    Position?.Dispose();
                    DiagnosticsTemperatureZones?.Dispose();
                    DiagnosticsValves?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
