/*
 * Turns diagnostics-screen commands into writes on the instrument's valve and output flags, plus
 * one call that starts the GC. The constructor stores the instrument, and Initialize builds 21
 * commands that all share one CanExecute check on the 7200 communication state. Handlers read the
 * command parameter as a bool in two ways. The Manual and Cts handlers call bool.TryParse
 * themselves and leave the flags untouched when the text does not parse. The An, C2Column and
 * MasterCryo handlers go through GetBoolParameter, which turns null or unparsable input into
 * false.
 */
using System;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Brivabex.Models.Instruments;
using Brivabex.Models.Instruments.E7200.Multi;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7200
{
    /// <summary>
    /// Diagnostis e7200 valves view model.
    /// </summary>
    public class E7200DiagnosticsValvesViewModel : DiagnosticsViewModelBase
    {
        #region Members

        /// <summary>
        /// Instrument.
        /// </summary>
        private readonly Instrument _Instrument;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7200DiagnosticsValvesViewModel()
        {
            // Leaves _Instrument null and every command property unset; the empty branch does no
            // design-time setup.
            if (IsDesignTime)
            { }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> eventAggregator containing the value of type IEventAggregator </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        internal E7200DiagnosticsValvesViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator)
        {
            // In design mode the constructor stops before storing the instrument, so the command
            // properties stay null, as they do with the default constructor.
            if (IsDesignTime)
                return;

            // A null instrument fails here, at construction. Without this check it would fail
            // later, because CanExecute and every handler dereference _Instrument without checking
            // it.
            _Instrument = instrument ?? throw new ArgumentNullException("Instrument is null");

            // Initialize runs after _Instrument is assigned. The commands only capture CanExecute
            // and the handlers, which read _Instrument when they are invoked.
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// ManualVacuumCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualVacuumCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// ManualPressurizeCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualPressurizeCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// ManualEvacResCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualEvacResCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// ManualEvacCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualEvacCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// ManualInjectCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualInjectCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// ManualResIsoCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualResIsoCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// ManualPumpIsoCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualPumpIsoCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// ManualGCSplitCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualGCSplitCommand
        {
            get; 
            private set;
        }
        /// <summary>
        /// An1OutToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand An1OutToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// An2OutToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand An2OutToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// An3OutToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand An3OutToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// An6OutToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand An6OutToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// C2ColumnToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand C2ColumnToggleCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// GCStartCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand GCStartCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// CtsEvacCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand CtsEvacCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// CtsEvacResCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand CtsEvacResCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// Bound to CtsResIsoCommandExecute in Initialize, which sets CtsResIsoValve from the
        /// parsed parameter.
        /// </summary>
        public BelradorCommand CtsResIsoCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// CtsVacuumCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand CtsVacuumCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// CtsPressurizeCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand CtsPressurizeCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// CtsPumpIsoCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand CtsPumpIsoCommand
        {
            get; 
            private set;
        }

        /// <summary>
        /// MasterCryoToggleCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand MasterCryoToggleCommand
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
            // Every command shares CanExecute, so all 21 are enabled or disabled together by the
            // 7200 communication state. The third constructor argument is false for each of them.
            ManualVacuumCommand = new BelradorCommand(ManualVacuumCommandExecute, CanExecute, false);
            ManualPressurizeCommand = new BelradorCommand(ManualPressurizeCommandExecute, CanExecute, false);
            ManualEvacResCommand = new BelradorCommand(ManualEvacResCommandExecute, CanExecute, false);
            ManualEvacCommand = new BelradorCommand(ManualEvacCommandExecute, CanExecute, false);
            ManualInjectCommand = new BelradorCommand(ManualInjectCommandExecute, CanExecute, false);
            ManualResIsoCommand= new BelradorCommand(ManualResIsoCommandExecute, CanExecute, false);
            ManualPumpIsoCommand = new BelradorCommand(ManualPumpIsoCommandExecute, CanExecute, false);
            ManualGCSplitCommand = new BelradorCommand(ManualGCSplitCommandExecute, CanExecute, false);
            An1OutToggleCommand = new BelradorCommand(An1OutToggleCommandExecute, CanExecute, false);
            An2OutToggleCommand = new BelradorCommand(An2OutToggleCommandExecute, CanExecute, false);
            An3OutToggleCommand = new BelradorCommand(An3OutToggleCommandExecute, CanExecute, false);
            An6OutToggleCommand = new BelradorCommand(An6OutToggleCommandExecute, CanExecute, false);
            C2ColumnToggleCommand = new BelradorCommand(C2ColumnToggleCommandExecute, CanExecute, false);
            GCStartCommand = new BelradorCommand(GCStartCommandExecute, CanExecute, false);
            CtsEvacCommand = new BelradorCommand(CtsEvacCommandExecute, CanExecute, false);
            CtsEvacResCommand = new BelradorCommand(CtsEvacResCommandExecute, CanExecute, false);
            CtsResIsoCommand = new BelradorCommand(CtsResIsoCommandExecute, CanExecute, false);
            CtsVacuumCommand = new BelradorCommand(CtsVacuumCommandExecute, CanExecute, false);
            CtsPressurizeCommand = new BelradorCommand(CtsPressurizeCommandExecute, CanExecute, false);
            CtsPumpIsoCommand = new BelradorCommand(CtsPumpIsoCommandExecute, CanExecute, false);
            MasterCryoToggleCommand = new BelradorCommand(MasterCryoToggleCommandExecute, CanExecute, false);
        }

        /// <summary>
        /// Gets if commands can execute.
        /// </summary>
        /// <returns> boolean indicating whether can execute commands. </returns>
        private bool CanExecute(object arg)
        {
            // The parameter is ignored. Availability depends only on
            // Communication.Is7200Communicating, not on which valve a command drives.
            return _Instrument.Communication.Is7200Communicating;
        }

        /// <summary>
        /// A true parameter first runs the pressurize handler with false, which closes
        /// PressureFillGasValve before the evac and pump iso valves open. That nested call passes
        /// false, so it never calls back here, and the two handlers recurse only one level deep. A
        /// false parameter only closes EvacControlValve and PumpIsoValve and leaves the fill valve
        /// as it was.
        /// </summary>
        private void ManualVacuumCommandExecute(object arg)
        {
            // A boxed bool parses, and so does a string such as "True" or " false ". Any other
            // text, such as "1", leaves every valve unchanged.
            if (bool.TryParse(arg.ToString(), out var value))
            {
                if (value)
                    ManualPressurizeCommandExecute(false);

                _Instrument.Valves.EvacControlValve = value;
                _Instrument.Valves.PumpIsoValve = value;
            }
        }

        /// <summary>
        /// This mirrors the vacuum handler: a true parameter first calls it with false, which
        /// closes EvacControlValve and PumpIsoValve, and then opens PressureFillGasValve. For
        /// example, true ends with evac closed, pump iso closed and fill gas open. False only
        /// closes the fill gas valve.
        /// </summary>
        private void ManualPressurizeCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                if (value)
                {
                    ManualVacuumCommandExecute(false);
                }

                _Instrument.Valves.PressureFillGasValve = value;
            }
        }

        private void ManualEvacResCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.EvacReservoir = value;
            }
        }

        /// <summary>
        /// Sets only EvacControlValve. Unlike the vacuum handler, it leaves PumpIsoValve and
        /// PressureFillGasValve as they are.
        /// </summary>
        private void ManualEvacCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.EvacControlValve = value;
            }
        }

        private void ManualInjectCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.InjectGas = value;
            }
        }

        private void ManualResIsoCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.ResIsoValve = value;
            }
        }

        /// <summary>
        /// Sets only PumpIsoValve, one of the two valves the vacuum handler drives, without
        /// touching the fill gas valve.
        /// </summary>
        private void ManualPumpIsoCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.PumpIsoValve = value;
            }
        }

        private void ManualGCSplitCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.GCSplitValve = value;
            }
        }

        /// <summary>
        /// Uses GetBoolParameter, so a null or unparsable parameter switches M1BakeOut off. The
        /// Manual handlers would instead leave their valve unchanged.
        /// </summary>
        private void An1OutToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.M1BakeOut = value;
        }

        private void An2OutToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.M1DesorbIn = value;
        }

        private void An3OutToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.M2DesorbIn= value;
        }

        private void An6OutToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.CtsLoopFlush= value;
        }

        private void C2FanToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.C2Fan = value;
        }

        private void C2ColumnFanToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.C2McctsFan = value;
        }

        private void C2ColumnToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.MasterCryoValve = value;
        }

        private void MasterCryoToggleCommandExecute(object arg)
        {
            var value = GetBoolParameter(arg);

            _Instrument.Valves.MasterCryoValve = value;
        }

        /// <summary>
        /// The command parameter is not read; each execution calls StartGC on the 7200's GCReady
        /// once.
        /// </summary>
        private void GCStartCommandExecute(object arg)
        {
             _Instrument.Instrument7200.GCReady.StartGC();
        }

        private void CtsEvacCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsEvacControlValve = value;
            }
        }

        private void CtsEvacResCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsEvacReservoir = value;
            }
        }

        private void CtsResIsoCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsResIsoValve = value;
            }
        }
        
        /// <summary>
        /// Once the parameter parses, CtsPressureFillGasValve is closed whatever its value, and
        /// that happens before the evac and pump iso valves are set. So true opens
        /// CtsEvacControlValve and CtsPumpIsoValve with fill gas closed, and false closes all
        /// three. The Manual vacuum handler, by contrast, leaves the fill valve alone on false.
        /// </summary>
        private void CtsVacuumCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsPressureFillGasValve = false;
                _Instrument.Valves.CtsEvacControlValve = value;
                _Instrument.Valves.CtsPumpIsoValve = value;
            }
        }

        /// <summary>
        /// Once the parameter parses, the Cts evac and pump iso valves are closed regardless of its
        /// value, and only then is the fill valve set. Unlike the Manual pressurize handler, false
        /// here also closes the vacuum path, so all three end closed.
        /// </summary>
        private void CtsPressurizeCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsEvacControlValve = false;
                _Instrument.Valves.CtsPumpIsoValve = false;
                _Instrument.Valves.CtsPressureFillGasValve = value;
            }
        }

        /// <summary>
        /// Sets CtsPumpIsoValve alone, without the closing steps of the Cts vacuum and pressurize
        /// handlers.
        /// </summary>
        private void CtsPumpIsoCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out var value))
            {
                _Instrument.Valves.CtsPumpIsoValve = value;
            }
        }

        /// <summary>
        /// A null arg becomes a null string through the conditional access, bool.TryParse rejects
        /// it, and the result is false. For example, "true" gives true, while "on" or "1" gives
        /// false.
        /// </summary>
        private bool GetBoolParameter(object arg)
        {
            var success = bool.TryParse(arg?.ToString(), out var value);

            return success ? value : false;
        }

        #endregion
    }
}
