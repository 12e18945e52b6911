using System;
using System.Threading.Tasks;
using Brivabex.Models.Instruments;
using Brivabex.Models.Instruments.E7200.Multi;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Utils;
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// E7032 Other diagnostics view model.
    /// </summary>
    public class E7032DDiagnosticsPositionViewModel : BelradorViewModelBase, IDisposable
    {
        #region Members

        /// <summary>
        /// Instrument 7200.
        /// </summary>
        private readonly Instrument7200 _Instrument7200;

        /// <summary>
        /// Instrument containing the value of type internal 7032 D.
        /// </summary>
        private readonly Instrument7032D _Instrument7032D;

        /// <summary>
        /// StatusPublisher containing the value of type StatusPublisher.
        /// </summary>
        private StatusPublisher _StatusPublisher;

        /// <summary>
        /// E7032Position containing the value of type E7032Positions.
        /// </summary>
        private E7032Positions _E7032Position;

        /// <summary>
        /// ValveMessage containing the value of type string.
        /// </summary>
        private string _StreamValveMessage;

        /// <summary>
        /// AbortRotationTests containing the value of type bool.
        /// </summary>
        private bool _AbortRotationTests;

        /// <summary>
        /// StopTestRotationCanExecute containing the value of type bool.
        /// </summary>
        private bool _StopTestRotationCanExecute;

        /// <summary>
        /// Dispose switch for tracking when objects are disposed.
        /// </summary>
        private bool _Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public E7032DDiagnosticsPositionViewModel()
        {
            // Nothing is initialized here, so commands, VoltageSensors and the status publisher
            // stay null in the designer.
            if (IsDesignTime)
            { }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="eventAggregator"> eventAggregator containing the value of type IEventAggregator </param>
        /// <param name="instrument"> instrument containing the value of type Instrument </param>
        internal E7032DDiagnosticsPositionViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator)
        {
            if (IsDesignTime)
                return;

            // Both instruments are taken from the single instrument object. This one is disposed
            // in Dispose, though the same instance is reachable through the instrument.
            _Instrument7032D = instrument.RotaryAutoSamplers.Instrument7032D;

            _Instrument7200 = instrument.Instrument7200;

            Initialize();
        }
        #endregion

        #region Properties

        /// <summary>
        /// VoltageSensors containing the value of type I7032DVoltageSensors.
        /// </summary>
        public I7032DVoltageSensors VoltageSensors { get; private set; }
        /// <summary>
        /// FullRotationStreamCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand FullRotationStreamCommand { get; private set; }
        /// <summary>
        /// GoToStreamPositionCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand GoToStreamPositionCommand { get; private set; }
        /// <summary>
        /// ManualTowerControlNegativeCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualTowerControlNegativeCommand { get; private set; }
        /// <summary>
        /// ManualTowerControlPositiveCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand ManualTowerControlPositiveCommand { get; private set; }
        /// <summary>
        /// TestStreamStepAccuracyCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand TestStreamStepAccuracyCommand { get; private set; }
        /// <summary>
        /// StopStreamSelectRotationTestCommand containing the value of type BelradorCommand.
        /// </summary>
        public BelradorCommand StopStreamSelectRotationTestCommand { get; private set; }

        /// <summary>
        /// Gets or sets the e7032 position.
        /// </summary>
        /// <value>
        /// The rotary position.
        /// </value>
        public E7032Positions E7032Position
        {
            get { return _E7032Position; }
            set { SetProperty(ref _E7032Position, value); }
        }

        /// <summary>
        /// Gets or sets the stream valve message.
        /// </summary>
        /// <value>
        /// The valve message.
        /// </value>
        public string StreamValveMessage
        {
            get { return _StreamValveMessage; }
            private set { SetProperty(ref _StreamValveMessage, value); }
        }

        /// <summary>
        /// Gets or sets a valued indicating whether [stop test rotation can execute].
        /// </summary>
        /// <value>
        /// If test rotation can execute stop, <c> true </c> else, <c> false </c>.
        /// </value>
        public bool StopTestRotationCanExecute
        {
            get { return _StopTestRotationCanExecute; }
            private set { SetProperty(ref _StopTestRotationCanExecute, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializer.
        /// </summary>
        private void Initialize()
        {
            VoltageSensors = _Instrument7032D.VoltageSensors;

            _StatusPublisher = new StatusPublisher(EventAggregator);

            // None of these commands has a can-execute predicate, so they stay enabled whether or
            // not the 7032D is communicating; the CanExecute method below is not wired to them.
            GoToStreamPositionCommand = new BelradorCommand(GoToStreamPositionCommandExecute, false);
            ManualTowerControlPositiveCommand = new BelradorCommand(ManualTowerControlPositiveCommandExecute, false);
            ManualTowerControlNegativeCommand = new BelradorCommand(ManualTowerControlNegativeCommandExecute, false);
            FullRotationStreamCommand = new BelradorCommand(FullRotationStreamCommandExecute, false);
            TestStreamStepAccuracyCommand = new BelradorCommand(TestStreamStepAccuracyCommandExecute, false);
            // The stop command is enabled only while a rotation test is running. Monitoring the
            // property re-queries it whenever StopTestRotationCanExecute changes.
            StopStreamSelectRotationTestCommand = new BelradorCommand(StopStreamSelectRotationTestCommandExecute, StopStreamSelectCanExecute);

            StopStreamSelectRotationTestCommand.MonitorPropertyForCanExecute(this, nameof(StopTestRotationCanExecute));
        }

        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns> <c> true </c> if the command can execute; otherwise, <c> false </c>. </returns>
        private bool CanExecute(object arg)
        {
            if (!_Instrument7032D.IsCommunicating)
            {
                return false;
            }

            return true;
        }

        private void StopStreamSelectRotationTestCommandExecute(object obj)
        {
            // Only sets a flag; the test loop checks it at the start of each rotation, so a
            // rotation already in progress, and its 6-second wait, still completes.
            _AbortRotationTests = true;
            StopTestRotationCanExecute = false;
        }

        private bool StopStreamSelectCanExecute(object arg)
        {
            return StopTestRotationCanExecute;
        }

        private void FullRotationStreamCommandExecute(object arg)
        {
            _Instrument7032D.MoveStreamSelectFullRotation();
        }

        private void GoToStreamPosition(E7032Positions position)
        {
            try
            {
                var success = false;

                // The counters are reset once before the retry loop, not on each attempt.
                _Instrument7032D.ResetRotaryValveCounters();

                // Retries with no limit and no delay until the autosampler reports success, so a
                // position that is never reached blocks the calling thread indefinitely. Only an
                // exception ends the loop early, and its message is shown instead.
                while (!success)
                {
                    // Shows the controller's status message from before each attempt.
                    StreamValveMessage = _Instrument7032D.StreamSelectStatusMessage;

                    success = _Instrument7032D.SetStreamPositionAndGetSuccess(position, true);
                }

                if (success)
                    StreamValveMessage = "Success";
            }
            catch (Exception ex)
            {
                StreamValveMessage = ex.Message;
            }
        }

        private void GoToStreamPositionCommandExecute(object arg)
        {
            // NULL means no position is selected, so the command does nothing.
            if (E7032Position.Equals(E7032Positions.Unknown))
                return;

            // The 7200 stream valve is set before the 7032D moves, so both rotary valves are sent
            // to the matching stream.
            GoTo7200StreamPosition();

            GoToStreamPosition(E7032Position);
        }

        /// <summary>Moves the rotary valve</summary>
        private void GoTo7200StreamPosition()
        {
            // Only positions whose enum names start with ONE or TWO move the 7200 valve, to stream
            // 1 or stream 2; any other position leaves it unchanged.
            var enumValueToString = E7032Position.ToString().ToUpper();

            if (enumValueToString.StartsWith("ONE"))
            {
                _Instrument7200.RotaryValveController.Reset();
                _Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.STREAM_SELECT_POSITION_1);
            }
            else if (enumValueToString.StartsWith("TWO"))
            {
                _Instrument7200.RotaryValveController.Reset();
                _Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.STREAM_SELECT_POSITION_2);
            }
        }

        private void ManualTowerControlNegativeCommandExecute(object arg)
        {
            // The negative command sends +10000 steps and the positive one sends -10000, so the
            // command name and the step sign are opposite.
            _Instrument7032D.GoSteps7016(10000);
        }

        private void ManualTowerControlPositiveCommandExecute(object arg)
        {
            _Instrument7032D.GoSteps7016(-10000);
        }

        private void TestStreamStepAccuracyCommandExecute(object obj)
        {
            // Runs synchronously on the calling thread. With 50 rotations and at least 6 seconds
            // each, the test takes at least 300 seconds.
            DoStreamSelectFullRotationDiagnostics();
        }

        private void DoStreamSelectFullRotationDiagnostics()
        {
            // Enables Stop and clears any earlier abort before the first rotation.
            StopTestRotationCanExecute = true;
            _AbortRotationTests = false;

            var _Stopwatch = new BelradorStopwatch();

            // i runs from 1 to 50 inclusive, to match the "i of 50" text.
            for (var i = 1; i < 51; i++)
            {
                // Returns without clearing StopTestRotationCanExecute, which the stop command has
                // already cleared. When all 50 rotations finish normally, it stays true.
                if (_AbortRotationTests)
                {
                    var msgString = "Rotation test aborted";
                    _StatusPublisher.SetValue(msgString);
                    StreamValveMessage = msgString;
                    return;
                }

                var message = $"Full Rotation Test: {i} of 50";

                StreamValveMessage = message;

                _StatusPublisher.SetValue(StreamValveMessage);

                _Instrument7032D.MoveStreamSelectFullRotation();

                // Old instrument had no sensor to know when motor was finished. 
                _Stopwatch.Restart();

                // A fixed 6-second wait per rotation stands in for a completion signal. The
                // display updates about every 500 ms, for example "Waiting 3 (6) secs".
                while (_Stopwatch.Elapsed.TotalSeconds < 6)
                {
                    StreamValveMessage = message + " Waiting " + _Stopwatch.Elapsed.TotalSeconds.ToString("N0") + " (6) secs";

                    _StatusPublisher.SetValue(StreamValveMessage);

                    // Wait() blocks this thread. If it is the UI thread, the stop command cannot
                    // run until the method returns.
                    Task.Delay(TimeSpan.FromMilliseconds(500)).Wait();
                }
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes objects and resources within this view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the objects and resources within the specified instance.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The 7032D instance is shared with other view models and is left to the
                    // instrument.
                    _StatusPublisher?.Dispose();
                }

                _Disposed = true;
            }
        }
        #endregion
    }
}
