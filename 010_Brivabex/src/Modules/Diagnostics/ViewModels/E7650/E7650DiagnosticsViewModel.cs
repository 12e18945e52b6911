using Brivabex.Infrastructure.ViewModels;
using Brivabex.Models.Instruments.E7650;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
    /// <summary>
    /// Root diagnostics view model for the E7650; it builds all child panels from one aggregator
    /// and instrument and disposes them with itself.
    /// </summary>
    public class E7650DiagnosticsViewModel : LeftNavViewToggleViewModelBase
    {
        private readonly InstrumentE7650 _Instrument;
        private bool _Disposed;

        #region Constructor(s)

        public E7650DiagnosticsViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// Runtime constructor; the design-time path leaves every child panel null, which is why
        /// Dispose uses null-conditional calls.
        /// </summary>
        internal E7650DiagnosticsViewModel(IEventAggregator eventAggregator, InstrumentE7650 instrument)
            : base(eventAggregator)
        {
            if (IsDesignTime)
            {
                return;
            }

            _Instrument = instrument;
            TemperatureZonesViewModel = new TemperatureZonesViewModel(eventAggregator);
            // Passes the base-class EventAggregator property, while its siblings receive the
            // constructor argument.
            TemperaturesSafetyViewModel = new E7650TemperaturesSafetyViewModel(EventAggregator);
            RobotStatusViewModel = new RobotStatusViewModel(eventAggregator);
            // These four panels share the same instrument instance, so valve and oven changes made
            // in one are seen by the others.
            DiagnosticsValvesViewModel = new DiagnosticsValvesViewModel(eventAggregator, instrument);
            DiagnosticsGripperViewModel = new DiagnosticsGripperViewModel(eventAggregator, instrument);
            DiagnosticsPositionViewModel = new DiagnosticsPositionViewModel(eventAggregator, instrument);
            DiagnosticsTemperatureZonesViewModel = new DiagnosticsTemperatureZonesViewModel(eventAggregator, instrument);
            DiagnosticsOvenViewModel = new DiagnosticsOvenViewModel(eventAggregator, instrument);
        }

        #endregion Constructor(s)

        #region Properties
        public DiagnosticsGripperViewModel DiagnosticsGripperViewModel
        {
            get;
            private set;
        }

        public DiagnosticsOvenViewModel DiagnosticsOvenViewModel
        {
            get;
            private set;
        }

        public DiagnosticsPositionViewModel DiagnosticsPositionViewModel
        {
            get;
            private set;
        }

        public DiagnosticsTemperatureZonesViewModel DiagnosticsTemperatureZonesViewModel
        {
            get;
            private set;
        }

        public DiagnosticsValvesViewModel DiagnosticsValvesViewModel
        {
            get;
            private set;
        }

        public RobotStatusViewModel RobotStatusViewModel
        {
            get;
            private set;
        }

        public TemperatureZonesViewModel TemperatureZonesViewModel
        {
            get;
            private set;
        }

        public E7650TemperaturesSafetyViewModel TemperaturesSafetyViewModel
        {
            get;
            private set;
        }
        #endregion Properties

        #region Dispose
        /// <summary>
        ///     Standard Dispose pattern with boolean value indicating whether or not
        ///     the method was called programmatically or in response to the finalizer call.
        /// </summary>
        /// <param name="disposing">
        ///     If set to true then the method has been called directly or indirectly
        ///     by a user's code.  Managed and unmanaged resources can be disposed. 
        ///     If set to false then the method has been called by the 
        ///     runtime from inside the finalizer so only unmanaged resources should
        ///     be disposed.
        /// </param>
        /// <remarks>
        ///     If the disposing parameter equals false then the method has been called by
        ///     the runtime from inside the finalize method.  You should not refrence (access)
        ///     any managed object in the finalizer.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // Children are disposed only once, but base.Dispose still runs on every call.
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Dispose managed objects
                    DiagnosticsGripperViewModel?.Dispose();
                    // RobotStatusViewModel is not in this list, so it is never disposed here.
                    DiagnosticsOvenViewModel?.Dispose();
                    DiagnosticsPositionViewModel?.Dispose();
                    DiagnosticsTemperatureZonesViewModel?.Dispose();
                    DiagnosticsValvesViewModel?.Dispose();
                    TemperatureZonesViewModel?.Dispose();
                    TemperaturesSafetyViewModel?.Dispose();
                }

                _Disposed = true;
            }

            // Called last so the base class tears down after the child panels.
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
