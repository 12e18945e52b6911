/*
 * Lets a diagnostics screen drive the 7200's stream, trap and loop rotary valves. Each valve can
 * be stepped with MoveValve or sent to a selected target position. When built with an instrument,
 * the targets are seeded from the instrument's current stream voltage reading and controller
 * positions. Nine commands are then built, all sharing one check on whether the 7200 is
 * communicating. Trap and loop dropdown labels depend on the E7200 configuration: they are set
 * once in Initialize and renamed each time the configuration reports an E7200Value change. The
 * parameterless constructor only fills option lists and fixed default targets.
 */
using Brivabex.Modules.Diagnostics.Collections.DropDownOptions;
using Belrador.MVVM.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Brivabex.Models.Instruments;
using Prism.Events;
using Belrador.IMS.RotaryValvePositions;
using Belrador.IMS.RotaryValvePositions.EightPort;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Configuration.Models;
using System.Diagnostics;
using Brivabex.Infrastructure.Extensions;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7200
{
    public class E7200DiagnosticsRotaryValvesViewModel :
        DiagnosticsViewModelBase
    {
        #region Fields

        private Instrument _Instrument;
        private IRotaryValvePosition _TargetStreamSelectPosition;
        private Brivabex.Infrastructure.Enums.TrapValvePositions _TargetTrapSelectPosition;
        private Brivabex.Infrastructure.Enums.LoopValvePositions _TargetLoopSelectPosition;
        /// <summary>
        /// Wraps the injected configuration with the event aggregator; it stays null under the
        /// parameterless constructor, which is why subscribing and renaming both check for null.
        /// </summary>
        private readonly ConfigurationSub _Configuration;
        /// <summary>
        /// Holds the eight stream positions plus a separate unknown position. It is filled by
        /// InitializeStreamSelectValveCollection in both constructors before any GetPosition or
        /// GetPositionByEncoderVoltage lookup reads it.
        /// </summary>
        private readonly EightPortPositionCollection _StreamSelectValveCollection = new EightPortPositionCollection();

        #endregion

        #region Constructors

        /// <summary>
        /// Seeds fixed targets (Sample, Inline, M1M2) without any instrument; no commands are
        /// created, so the command properties stay null.
        /// </summary>
        public E7200DiagnosticsRotaryValvesViewModel() : base()
        {
            InitializeStreamSelectValveCollection();
            TargetStreamSelectPosition = _StreamSelectValveCollection.GetPosition(Belrador.IMS.Enums.EightPortValvePositions.Sample);
            TargetLoopSelectPosition = Brivabex.Infrastructure.Enums.LoopValvePositions.Inline;
            TargetTrapSelectPosition = TrapValvePositions.M1M2;

            LoopSelectValveCollection = Brivabex.Modules.Diagnostics.Collections.DropDownOptions.LoopSelectValveOptionCollection.GetLoopSelectValveOptionCollection();
            TrapSelectValveCollection = Brivabex.Modules.Diagnostics.Collections.DropDownOptions.TrapSelectValveOptionCollection.GetTrapSelectValveOptionCollection();
        }
        internal E7200DiagnosticsRotaryValvesViewModel(IEventAggregator eventAggregator, Instrument instrument, IConfigurationModel configuration)
            : base(eventAggregator)
        {
            // Runs before Initialize so that the stream lookup there has positions to search.
            InitializeStreamSelectValveCollection();
            _Instrument = instrument ??
                throw new ArgumentNullException("Instrument is null");
            // The position-name updates read this wrapper, and it is also the PropertyChanged
            // source subscribed to later.
            _Configuration = new ConfigurationSub(eventAggregator, configuration);
            LoopSelectValveCollection = Brivabex.Modules.Diagnostics.Collections.DropDownOptions.LoopSelectValveOptionCollection.GetLoopSelectValveOptionCollection();
            TrapSelectValveCollection = Brivabex.Modules.Diagnostics.Collections.DropDownOptions.TrapSelectValveOptionCollection.GetTrapSelectValveOptionCollection();
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters go through SetProperty so bound dropdowns see changes; the position commands
        /// read these targets only at execute time.
        /// </summary>
        public IRotaryValvePosition TargetStreamSelectPosition
        {
            get => _TargetStreamSelectPosition;
            set => this.SetProperty(ref _TargetStreamSelectPosition, value);
        }

        public TrapValvePositions TargetTrapSelectPosition
        {
            get => _TargetTrapSelectPosition;
            set => this.SetProperty(ref _TargetTrapSelectPosition, value);
        }

        public LoopValvePositions TargetLoopSelectPosition
        {
            get => _TargetLoopSelectPosition;
            set => this.SetProperty(ref _TargetLoopSelectPosition, value);
        }

        public BelradorCommand LoopNegativeCommand { get; private set; }

        public BelradorCommand LoopPositionCommand { get; private set; }

        public BelradorCommand LoopPositiveCommand { get; private set; }

        public ObservableCollection<LoopSelectValveOption> LoopSelectValveCollection { get; }

        public BelradorCommand StreamNegativeCommand { get; private set; }
        
        public BelradorCommand StreamPositionCommand { get; private set; }

        public BelradorCommand StreamPositiveCommand { get; private set; }

        public IEnumerable<IRotaryValvePosition> StreamSelectValveCollection => _StreamSelectValveCollection.Positions;

        public BelradorCommand TrapNegativeCommand { get; private set; }

        public BelradorCommand TrapPositionCommand { get; private set; }

        public BelradorCommand TrapPositiveCommand { get; private set; }

        public ObservableCollection<TrapSelectValveOption> TrapSelectValveCollection { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Shared by all nine commands, so every valve command enables and disables with 7200
        /// communication.
        /// </summary>
        private bool CanExecute(object arg) =>
            _Instrument.Communication.Is7200Communicating;

        /// <summary>
        /// Runs after _Instrument and _Configuration are assigned, since it reads instrument state
        /// and subscribes to configuration changes.
        /// </summary>
        private void Initialize()
        {
            // Targets start from what the instrument reports now: the stream position is looked up
            // from the Stream voltage sensor value, while trap and loop come straight from the
            // controller.
            TargetStreamSelectPosition = _StreamSelectValveCollection.GetPositionByEncoderVoltage(_Instrument.VoltageSensors.Stream.Value);
            TargetLoopSelectPosition = _Instrument.Instrument7200.RotaryValveController.LoopValvePosition;
            TargetTrapSelectPosition = _Instrument.Instrument7200.RotaryValveController.TrapValvePosition;

            StreamPositionCommand =
                new BelradorCommand(StreamPositionCommandExecute, CanExecute);

            StreamPositiveCommand =
                new BelradorCommand(StreamPositiveCommandExecute, CanExecute);

            StreamNegativeCommand =
                new BelradorCommand(StreamNegativeCommandExecute, CanExecute);

            TrapPositionCommand =
                new BelradorCommand(TrapPositionCommandExecute, CanExecute);

            TrapPositiveCommand =
                new BelradorCommand(TrapPositiveCommandExecute, CanExecute);

            TrapNegativeCommand =
                new BelradorCommand(TrapNegativeCommandExecute, CanExecute);

            LoopPositionCommand =
                new BelradorCommand(LoopPositionCommandExecute, CanExecute);

            LoopPositiveCommand =
                new BelradorCommand(LoopPositiveCommandExecute, CanExecute);

            LoopNegativeCommand =
                new BelradorCommand(LoopNegativeCommandExecute, CanExecute);

            // The two Update calls apply labels for the current configuration, so the names are
            // correct before any change event arrives.
            SubscribeToConfigurationPropertyChanged();
            UpdateTrapSelectPositionNames(_Configuration);
            UpdateLoopSelectPositionNames(_Configuration);
        }

        private void SubscribeToConfigurationPropertyChanged()
        {
            if (_Configuration != null)
                _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }

        /// <summary>
        /// Only an E7200Value change renames labels; other configuration property changes are
        /// ignored.
        /// </summary>
        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IConfigurationModel.E7200Value))
            {
                UpdateTrapSelectPositionNames(_Configuration);
                UpdateLoopSelectPositionNames(_Configuration);
            }
        }

        /// <summary>
        /// Finds the M2M3 option by its enum value and changes only its display label, never the
        /// value it binds to.
        /// </summary>
        private void UpdateTrapSelectPositionNames(IConfigurationModel configuration)
        {
            if (configuration == null) 
                return;

            var selectM2M3 = TrapSelectValveCollection
                .FirstOrDefault(q => q.TrapSelectValveValue == TrapValvePositions.M2M3);

            // For example, a configuration whose E7200Value is CTS or CTS C2 labels the M2M3 trap
            // option "M2GC"; any other value restores "M2M3".
            if (configuration.E7200Value.Is7200Cts() || configuration.E7200Value.Is7200CtsC2())
                selectM2M3.SetDisplayName("M2GC");
            else
                selectM2M3.SetDisplayName("M2M3");
        }

        private void UpdateLoopSelectPositionNames(IConfigurationModel configuration)
        {
            if (configuration == null) 
                return;

            var selectInline = LoopSelectValveCollection
                .FirstOrDefault(q => q.LoopSelectValveValue == LoopValvePositions.Inline);
            var selectFlush = LoopSelectValveCollection
                .FirstOrDefault(q => q.LoopSelectValveValue == LoopValvePositions.Flush);

            // Only the CTS C2 variant renames the loop options, Inline to "Load" and Flush to
            // "Inject"; plain CTS keeps "Inline" and "Flush".
            if (configuration.E7200Value.Is7200CtsC2())
            {
                selectInline.SetDisplayName("Load");
                selectFlush.SetDisplayName("Inject");
            }
            else
            {
                selectInline.SetDisplayName("Inline");
                selectFlush.SetDisplayName("Flush");
            }
        }

        /// <summary>
        /// Called first in both constructors, since every stream lookup depends on these positions.
        /// </summary>
        private void InitializeStreamSelectValveCollection()
        {
            _StreamSelectValveCollection.SetPositions(DefaultEightPortPositions.Positions);
            _StreamSelectValveCollection.SetUnknownPosition(DefaultEightPortPositions.UnknownPosition);
        }

        private void LoopNegativeCommandExecute(object obj)
        {
            // Passes a fixed 6000 to MoveValve for the loop valve; LoopPositiveCommand passes
            // -6000 instead.
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Loop, 6000);
        }

        private void LoopPositionCommandExecute(object arg)
        {
            // An Unknown target is skipped, so the controller is never asked to move the loop
            // valve there.
            if (TargetLoopSelectPosition != LoopValvePositions.Unknown)
            {
                try
                {
                    // The set call is bracketed by controller Reset calls. An exception from any
                    // of the three is written only to debug output and swallowed, so the UI sees
                    // no error and later calls in the sequence are skipped.
                    _Instrument.Instrument7200.RotaryValveController.Reset();
                    _Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(TargetLoopSelectPosition);
                    _Instrument.Instrument7200.RotaryValveController.Reset();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                }
            }
        }

        private void LoopPositiveCommandExecute(object obj)
        {
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Loop, -6000);
        }

        private void StreamNegativeCommandExecute(object arg)
        {
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Stream, 6000);
        }

        private void StreamPositionCommandExecute(object arg)
        {
            // Stream targets are objects: a missing selection, or the collection's UnknownPosition
            // instance compared by reference, stops the command.
            if (TargetStreamSelectPosition == null ||
                TargetStreamSelectPosition == _StreamSelectValveCollection.UnknownPosition)
                return;

            try
            {
                // Uses the same Reset, set, Reset sequence and debug-only error handling as the
                // loop position command.
                _Instrument.Instrument7200.RotaryValveController.Reset();
                _Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(TargetStreamSelectPosition);
                _Instrument.Instrument7200.RotaryValveController.Reset();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        private void StreamPositiveCommandExecute(object arg)
        {
            // Counterpart of StreamNegativeCommand, with the same 6000 distance but the sign
            // reversed.
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Stream, -6000);
        }

        private void TrapNegativeCommandExecute(object obj)
        {
            // Passes a fixed 6000 for the trap valve; TrapPositiveCommand passes -6000.
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Trap, 6000);
        }

        private void TrapPositionCommandExecute(object arg)
        {
            // Mirrors the loop position command for the trap valve, skipping an Unknown target.
            if (TargetTrapSelectPosition != TrapValvePositions.Unknown)
            {
                try
                {
                    _Instrument.Instrument7200.RotaryValveController.Reset();
                    _Instrument.Instrument7200.RotaryValveController.SetTrapValvePosition(TargetTrapSelectPosition);
                    _Instrument.Instrument7200.RotaryValveController.Reset();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                }
            }
        }

        private void TrapPositiveCommandExecute(object obj)
        {
            _Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Trap, -6000);
        }

        #endregion
    }
}
