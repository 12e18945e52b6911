using Brivabex.Models.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.MVVM.Commands;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// E7032 LEDs diagnostics view model.
    /// </summary>
    public class E7032DDiagnosticsLEDsViewModel : E7032DDiagnosticsComponentViewModelBase
    {
        #region Members

        /// <summary>
        /// LEDs.
        /// </summary>
        private readonly E7032DLEDs _LEDs;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7032DDiagnosticsLEDsViewModel()
        {
            // This empty check leaves _LEDs and both commands null in the designer.
            if (IsDesignTime)
            { }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> eventAggregator containing the value of type IEventAggregator </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        internal E7032DDiagnosticsLEDsViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator, instrument)
        {
            // The base constructor has already run by this point, so its _Instrument is set even
            // when this returns early.
            if (IsDesignTime)
                return;

            _LEDs = instrument.RotaryAutoSamplers.Instrument7032D.LEDs;

            Initialize();
        }

        #endregion


        #region Properties

        /// <summary>
        /// IsSequenceRunningToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand IsSequenceRunningToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// IsPressurizingCanisterToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand IsPressurizingCanisterToggleCommand
        {
            get; 
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializer.
        /// </summary>
        private void Initialize()
        {
            // Both toggles are enabled only while the 7032D reports that it is communicating.
            IsSequenceRunningToggleCommand = new BelradorCommand(IsSequenceRunningToggleCommandExecute, CanExecute, true);
            IsPressurizingCanisterToggleCommand = new BelradorCommand(IsPressurizingCanisterToggleCommandExecute, CanExecute, true);
        }

        private void IsSequenceRunningToggleCommandExecute(object arg)
        {
            // An unparsable or null parameter turns the LED off.
            _LEDs.IsSequenceRunning = GetBoolParameter(arg);
        }

        private void IsPressurizingCanisterToggleCommandExecute(object arg)
        {
            _LEDs.IsPressurizingCanister = GetBoolParameter(arg);
        }
        #endregion
    }
}
