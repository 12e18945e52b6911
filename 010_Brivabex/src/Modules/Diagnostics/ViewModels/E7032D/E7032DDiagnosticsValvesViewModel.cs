/*
 * Controls two 7032D valves from the diagnostics view and shows the state of all its valves. Reads
 * and writes use separate objects. Valves is an E7032DValvesViewModel fed from the event
 * aggregator, and every change on it is raised again as a change of Valves so bindings refresh.
 * The two toggle commands write a bool taken from the command argument straight to the
 * instrument's valve model in _Valves. Initialize must create Valves before events are subscribed,
 * and Dispose detaches the handler and disposes Valves once.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Models.Instruments;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    public class E7032DDiagnosticsValvesViewModel : E7032DDiagnosticsComponentViewModelBase
    {
        #region Fields

        /// <summary>
        /// The instrument's valve model; the commands write to it, while reads for display go
        /// through Valves.
        /// </summary>
        private readonly Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DValves _Valves;
        private bool _Disposed;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Design-time path: Valves and the commands stay null, which is why UnsubscribeFromEvents
        /// and Dispose check Valves for null.
        /// </summary>
        public E7032DDiagnosticsValvesViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        internal E7032DDiagnosticsValvesViewModel(Prism.Events.IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator, instrument)
        {
            if (IsDesignTime) { return; }
            // Taken from instrument.RotaryAutoSamplers.Instrument7032D before Initialize, so the
            // commands have a target as soon as they exist.
            _Valves = instrument.RotaryAutoSamplers.Instrument7032D.Valves;
            Initialize();
        }

        #endregion Constructor

        #region Properties

        public E7032DValvesViewModel Valves { get; private set; }

        #endregion Properties

        #region Commands

        public BelradorCommand PressurizeValveToggleCommand { get; private set; }

        public BelradorCommand BackFlushControlValveToggleCommand { get; private set; }

        #endregion Commands

        #region Methods

        private void Initialize()
        {
            Valves = new E7032DValvesViewModel(EventAggregator);
            PressurizeValveToggleCommand = new BelradorCommand(PressurizeValveToggleCommandExecute, CanExecute, true);
            BackFlushControlValveToggleCommand = new BelradorCommand(BackFlushControlValveToggleCommandExecute, CanExecute, true);
            // Runs last because it attaches to Valves, which is only set a few lines earlier.
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            Valves.PropertyChanged += Valves_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (Valves != null)
            {
                Valves.PropertyChanged -= Valves_PropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on the child, whatever its name, is raised again as a change of
        /// Valves, so a binding such as Valves.PressurizeValve is re-read.
        /// </summary>
        private void Valves_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Valves));
        }

        private void PressurizeValveToggleCommandExecute(object arg)
        {
            _Valves.PressurizeValve = GetBoolParameter(arg);
        }

        private void BackFlushControlValveToggleCommandExecute(object arg)
        {
            _Valves.BackFlushControlValve = GetBoolParameter(arg);
        }

        /// <summary>
        /// _Disposed keeps a second call from detaching and disposing again, but base.Dispose is
        /// still called every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    Valves?.Dispose();
                }
                _Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
