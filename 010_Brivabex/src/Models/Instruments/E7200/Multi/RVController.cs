/*
 * Coordinates the loop, trap and stream rotary valves, which share one IMS controller: a move
 * first selects the valve with a prt command, then hands the target to that valve's controller,
 * which moves and polls an encoder voltage. SetValves is polled repeatedly; each call checks loop
 * (when installed), trap and stream in that order, returns false as soon as one is settling or has
 * just been sent a move, and returns true only when all are in place. Sensor PropertyChanged
 * events keep the position properties current and publish changes through the event aggregator.
 * Test mode sends no hardware command.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Events;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.EightPort;
using Belrador.IMS.Valves.EightPortValve;
using Belrador.IMS.Valves.TwoWayValves;
using Belrador.IMS.Valves.ValveParametersBase;
using Belrador.MVVM.Models;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Converters;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Exceptions;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Threading;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal class RVController : IDisposable, IRefreshable
    {
        /// <summary>
        /// Number of consecutive in-position readings a cycling valve needs before SetValves stops
        /// waiting on it; any mismatched reading resets the count to zero. The stream valve needs
        /// 20, the loop and trap valves 8 each.
        /// </summary>
        private const int STREAM_SELECT_POSITION_REACHED_THRESHOLD = 20;
        private const int TRAP_SELECT_POSITION_REACHED_THRESHOLD = 8;
        private const int LOOP_SELECT_POSITION_REACHED_THRESHOLD = 8;

        private readonly IEventAggregator _EventAggregator;
        private readonly Instrument7200 _Instrument;

        private TwoWaySixPortValveController _LoopValveController;
        private LoopValvePositions _LoopValvePosition;

        private readonly EightPortValveController _StreamValveController;
        private readonly EightPortPositionCollection _StreamValvePositions =
            new EightPortPositionCollection();

        private EightPortValvePositions _StreamValvePosition;
        private TwoWayEightPortValveController _TrapValveController;
        private TrapValvePositions _TrapValvePosition;

        /// <summary>
        /// When true, hardware calls are skipped: the wait and move checks report false, so
        /// SetValves succeeds at once, while the direct Set*Position methods return false.
        /// </summary>
        private readonly bool _IsTestMode;

        /// <summary>
        /// Per-valve streak counters, advanced only by the GetIsWaiting checks and zeroed by Reset
        /// or by a mismatched reading.
        /// </summary>
        private int _StreamPositionReachedCounter;
        private int _LoopPositionReachedCounter;
        private int _TrapPositionReachedCounter;

        /// <summary>
        /// The setters publish only on an actual change; Refresh republishes unconditionally.
        /// </summary>
        public LoopValvePositions LoopValvePosition
        {
            get { return _LoopValvePosition; }
            private set
            {
                if (value != _LoopValvePosition)
                {
                    _LoopValvePosition = value;
                    RaiseRotaryLoopValveChangedEvent();
                }
            }
        }

        /// <summary>
        /// Read through the instrument on every access, so the sensor objects must exist before
        /// SubscribeToEvents runs.
        /// </summary>
        private VoltageSensors VoltageSensors => _Instrument.VoltageSensors;

        public EightPortValvePositions StreamSelectValvePosition
        {
            get { return _StreamValvePosition; }
            private set
            {
                if (value != _StreamValvePosition)
                {
                    _StreamValvePosition = value;
                    RaiseRotaryStreamValveChangedEvent();
                }
            }
        }

        public TrapValvePositions TrapValvePosition
        {
            get { return _TrapValvePosition; }
            private set
            {
                if (value != _TrapValvePosition)
                {
                    _TrapValvePosition = value;
                    RaiseRotaryTrapValveChangedEvent();
                }
            }
        }

        public string ValveStatusMessage { get; private set; }

        internal RVController(IEventAggregator eventAggregator, Instrument7200 instrument, IMSController controller, bool isTestMode)
        {
            _Instrument = instrument;
            _EventAggregator = eventAggregator;
            _IsTestMode = isTestMode;

            // Loop and trap parameters come from the default calibration file loaded here; the
            // stream valve uses fixed values instead.
            ValvesCalibrationViewModel valcalVM = new ValvesCalibrationViewModel();
            valcalVM.LoadDefaultFile();

            InitializeLoopController(valcalVM, controller);
            InitializeTrapController(valcalVM, controller);
            InitializeStreamValvePositions();

            // Stream valve settings are fixed here, with a 9 second AttemptDelay against 2 seconds
            // for the loop and trap valves.
            EightPortValveParametersModel epvpm = new EightPortValveParametersModel(
                "Stream",
                controller,
                Belrador.Instruments.AutoSamplers.E7650.Directories.Paths.Current.Logs)
            {
                VoltageCap = 5,
                StepsPerFullRotation = 703000,
                AttemptDelay = TimeSpan.FromSeconds(9)
            };
            _StreamValveController = new EightPortValveController(epvpm);

            // Reset must come after all three controllers are built because it calls Reset on
            // each; it also zeroes the streak counters.
            Reset();
            // Subscribing last means no position event can reach the handlers before the
            // controllers they use exist.
            SubscribeToEvents();
        }

        private void InitializeStreamValvePositions()
        {
            _StreamValvePositions.SetPositions(Belrador.IMS.RotaryValvePositions.EightPort.DefaultEightPortPositions.Positions);
            _StreamValvePositions.SetUnknownPosition(Belrador.IMS.RotaryValvePositions.EightPort.DefaultEightPortPositions.UnknownPosition);
        }

        /// <summary>
        /// Selects the valve, pauses 250 ms, then sends a raw move with the step count as text, so
        /// -5000 goes out as "-5000". SetValve also returns early in test mode, so nothing is sent
        /// then, but the 250 ms pause still happens.
        /// </summary>
        public void MoveValve(RotaryValveTypes valve, int steps)
        {
            SetValve(valve);
            Thread.Sleep(250);

            if (_IsTestMode)
                return;

            _Instrument.WriteCommand(IMSCommands.move, Convert.ToString(steps));
        }

        /// <summary>
        /// Publishes all three current positions, whether or not they changed, in loop, trap,
        /// stream order.
        /// </summary>
        public void Refresh()
        {
            RaiseRotaryLoopValveChangedEvent();
            RaiseRotaryTrapValveChangedEvent();
            RaiseRotaryStreamValveChangedEvent();
        }

        /// <summary>
        /// Clears the streak counters and each valve controller's state. SetValves calls this after
        /// a full success, so the next target set starts counting from zero.
        /// </summary>
        public void Reset()
        {
            _LoopPositionReachedCounter = 0;
            _TrapPositionReachedCounter = 0;
            _StreamPositionReachedCounter = 0;

            _LoopValveController.Reset();
            _TrapValveController.Reset();
            _StreamValveController.Reset();
        }

        /// <summary>
        /// Sends prt with the valve's port number: Stream 1, Trap 2, Loop 3, Off 0. Any other enum
        /// value sends nothing but still incurs the 50 ms pause, which follows every selection
        /// outside test mode.
        /// </summary>
        public void SetValve(RotaryValveTypes valve)
        {
            if (_IsTestMode)
                return;

            switch (valve)
            {
                case RotaryValveTypes.Off:
                    _Instrument.WriteCommand(IMSCommands.prt, "0");
                    break;

                case RotaryValveTypes.Loop:
                    _Instrument.WriteCommand(IMSCommands.prt, "3");
                    break;

                case RotaryValveTypes.Trap:
                    _Instrument.WriteCommand(IMSCommands.prt, "2");
                    break;

                case RotaryValveTypes.Stream:
                    _Instrument.WriteCommand(IMSCommands.prt, "1");
                    break;
            }

            Thread.Sleep(50);
        }

        /// <summary>
        /// Returns true while the loop controller is cycling and has not yet seen the target on 8
        /// readings in a row. Each call is one reading and also copies the controller's cycling
        /// message. Example: match, match, miss, then eight matches; the miss drops the counter to
        /// 0, and the eighth later match lifts it to 8, which ends the wait. If the controller is
        /// not cycling, no reading is taken and the counter keeps its value.
        /// </summary>
        private bool GetIsWaitingForLoopValve(LoopValvePositions lv)
        {
            if (_IsTestMode)
                return false;

            if (!_LoopValveController.IsCycling)
                return false;

            if (_LoopValveController.GetIsAtPosition(TwoWayValveConverters.ReturnTwoWayValvePosition(lv), VoltageSensors.Loop.Value))
            {
                _LoopPositionReachedCounter++;
            }
            else
            {
                _LoopPositionReachedCounter = 0;
            }
            ValveStatusMessage = _LoopValveController.CyclingMessage;

            if (_LoopPositionReachedCounter < LOOP_SELECT_POSITION_REACHED_THRESHOLD)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same streak logic as the loop check, using the trap sensor and the trap threshold of 8.
        /// </summary>
        private bool GetIsWaitingForTrapValve(TrapValvePositions tv)
        {
            if (_IsTestMode)
                return false;

            if (!_TrapValveController.IsCycling)
                return false;

            if (_TrapValveController.GetIsAtPosition(TwoWayValveConverters.ReturnTwoWayValvePosition(tv), VoltageSensors.Trap.Value))
            {
                _TrapPositionReachedCounter++;
            }
            else
            {
                _TrapPositionReachedCounter = 0;
            }
            ValveStatusMessage = _TrapValveController.CyclingMessage;

            if (_TrapPositionReachedCounter < TRAP_SELECT_POSITION_REACHED_THRESHOLD)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The stream position is found by looking up the encoder voltage in the eight-port
        /// position table rather than through the controller, and 20 matching readings in a row are
        /// required.
        /// </summary>
        private bool GetIsWaitingForStreamValve(EightPortValvePositions sv)
        {
            if (_IsTestMode)
                return false;

            if (!_StreamValveController.IsCycling)
                return false;

            if (_StreamValvePositions.GetPositionByEncoderVoltage(VoltageSensors.Stream.Value).Position == sv)
            {
                _StreamPositionReachedCounter++;
            }
            else
            {
                _StreamPositionReachedCounter = 0;
            }
            ValveStatusMessage = _StreamValveController.CyclingMessage;

            if (_StreamPositionReachedCounter < STREAM_SELECT_POSITION_REACHED_THRESHOLD)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the actual valve position with the desired valve position.
        /// If the actual is not the desired, a move command is issued and "true" returned.
        /// </summary>
        private bool MoveTrapValveAndGetNeedsRecheck(TrapValvePositions tv)
        {
            // Test mode reports nothing to recheck, letting SetValves move on.
            if (_IsTestMode)
                return false;

            // Already at the target, so no selection or move is sent.
            if (_TrapValveController.GetIsAtPosition(TwoWayValveConverters.ReturnTwoWayValvePosition(tv), VoltageSensors.Trap.Value))
                return false;

            // The trap valve must be selected before its controller moves, because all three valve
            // controllers share the same IMS controller.
            SetValve(RotaryValveTypes.Trap);
            bool isSuccess = false;

            try
            {
                isSuccess = _TrapValveController.MoveThenPollForSuccess(TwoWayValveConverters.ReturnTwoWayValvePosition(tv), VoltageSensors.Trap.Value);
            }
            catch (RotaryValveException)
            {
                // The rethrown exception carries a snapshot of all three sensor voltages to two
                // decimals, so 1.234 becomes "1.23"; the caught exception is not attached.
                string s = string.Format("Trap Valve. SSV: {0} TV: {1} LV:{2}",
                    VoltageSensors.Stream.Value.ToString("N2"),
                    VoltageSensors.Trap.Value.ToString("N2"),
                    VoltageSensors.Loop.Value.ToString("N2"));
                throw new RotaryValveException(s);
            }

            // An unconfirmed move returns true, so SetValves stops for this call and checks again
            // on the next one.
            if (!isSuccess)
            {
                ValveStatusMessage = _TrapValveController.CyclingMessage;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the actual loop valve position with the desired loop valve position.
        /// If the actual is not the desired, a move command is issued and "true" returned.
        /// </summary>
        private bool MoveLoopValveAndGetNeedsRecheck(LoopValvePositions lv)
        {
            if (_IsTestMode)
                return false;

            if (_LoopValveController.GetIsAtPosition(TwoWayValveConverters.ReturnTwoWayValvePosition(lv), VoltageSensors.Loop.Value))
                return false;

            SetValve(RotaryValveTypes.Loop);
            bool isSuccess = false;

            try
            {
                isSuccess = _LoopValveController.MoveThenPollForSuccess(TwoWayValveConverters.ReturnTwoWayValvePosition(lv), VoltageSensors.Loop.Value);
            }
            catch (RotaryValveException ex)
            {
                string s = string.Format("Loop Valve. SSV: {0} TV: {1} LV:{2}",
                    VoltageSensors.Stream.Value.ToString("N2"),
                    VoltageSensors.Trap.Value.ToString("N2"),
                    VoltageSensors.Loop.Value.ToString("N2"));
                // Here the caught exception is kept as the inner exception of the rethrown one.
                throw new RotaryValveException(s, ex);
            }

            if (!isSuccess)
            {
                ValveStatusMessage = _LoopValveController.CyclingMessage;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same check-then-move pattern as the trap and loop versions, but the current position
        /// comes from the eight-port table's encoder-voltage lookup, and the target is resolved to
        /// a table entry before moving.
        /// </summary>
        private bool MoveStreamValveAndGetNeedsRecheck(EightPortValvePositions sv)
        {
            if (_IsTestMode)
                return false;

            if (_StreamValvePositions.GetPositionByEncoderVoltage(VoltageSensors.Stream.Value).Position == sv)
                return false;

            SetValve(RotaryValveTypes.Stream);
            bool isSuccess = false;

            try
            {
                isSuccess = _StreamValveController.MoveThenPollForSuccess(_StreamValvePositions.GetPosition(sv), VoltageSensors.Stream.Value);
            }
            catch (RotaryValveException)
            {
                string s = string.Format("Stream Valve. SSV: {0} TV: {1} LV:{2}",
                    VoltageSensors.Stream.Value.ToString("N2"),
                    VoltageSensors.Trap.Value.ToString("N2"),
                    VoltageSensors.Loop.Value.ToString("N2"));
                throw new RotaryValveException(s);
            }

            if (!isSuccess)
            {
                ValveStatusMessage = _StreamValveController.CyclingMessage;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gate order matters: a later valve is neither checked nor moved until every earlier valve
        /// has finished waiting and needs no move. Example with the loop valve installed: call 1
        /// finds the loop off target, sends a move that does not confirm, and returns false. Later
        /// calls, while its controller reports cycling, count loop readings until the streak of 8
        /// is reached, then handle the trap valve the same way.
        /// </summary>
        public bool SetValves(EightPortValvePositions sv, TrapValvePositions tv, LoopValvePositions lv, bool is7200LoopValveInstalled)
        {
            // Without a loop valve the loop check is skipped entirely, and its counter is never
            // advanced.
            if (is7200LoopValveInstalled)
            {
                if (GetIsWaitingForLoopValve(lv))
                    return false;

                if (MoveLoopValveAndGetNeedsRecheck(lv))
                    return false;
            }

            if (GetIsWaitingForTrapValve(tv))
                return false;

            if (MoveTrapValveAndGetNeedsRecheck(tv))
                return false;

            if (GetIsWaitingForStreamValve(sv))
                return false;

            if (MoveStreamValveAndGetNeedsRecheck(sv))
                return false;

            Reset();

            return true;
        }

        /// <summary>
        /// Direct moves bypass the streak counters and return the controller's own poll result; the
        /// selection command is still issued first.
        /// </summary>
        internal bool SetLoopValvePosition(LoopValvePositions position)
        {
            SetValve(RotaryValveTypes.Loop);

            if (_IsTestMode)
                return false;

            return _LoopValveController.MoveThenPollForSuccess(
                TwoWayValveConverters.ReturnTwoWayValvePosition(position),
                VoltageSensors.Loop.Value);
        }

        /// <summary>
        /// Resolves the enum to its entry in the eight-port table, then moves by that entry.
        /// </summary>
        internal bool SetStreamValvePosition(EightPortValvePositions position)
        {
            return SetStreamValvePosition(_StreamValvePositions.GetPosition(position));
        }

        internal bool SetStreamValvePosition(Belrador.IMS.RotaryValvePositions.IRotaryValvePosition position)
        {
            SetValve(RotaryValveTypes.Stream);

            if (_IsTestMode)
                return false;

            return _StreamValveController.MoveThenPollForSuccess(
                position,
                VoltageSensors.Stream.Value);
        }

        internal bool SetTrapValvePosition(TrapValvePositions position)
        {
            SetValve(RotaryValveTypes.Trap);

            if (_IsTestMode)
                return false;

            return _TrapValveController.MoveThenPollForSuccess(
                TwoWayValveConverters.ReturnTwoWayValvePosition(position),
                VoltageSensors.Trap.Value);
        }

        /// <summary>
        /// Calibration values from the view model supply the target, stall, flow and off voltages
        /// for the Inline (upper) and Flush (lower) sides. The attempt count is narrowed to a byte
        /// with a cast.
        /// </summary>
        private void InitializeLoopController(ValvesCalibrationViewModel vm, IMSController controller)
        {
            TwoWayValveParametersModel twvpm = new TwoWayValveParametersModel("Loop",
                controller,
                Belrador.Instruments.AutoSamplers.E7650.Directories.Paths.Current.Logs)
            {
                VoltageCap = 5,
                StepsPerFullRotation = 725000,
                AttemptDelay = TimeSpan.FromSeconds(2),
                MaxAttemptsCount = (byte)vm.ValveMovementAttempts,
                UpperVoltageName = "Inline",
                LowerVoltageName = "Flush",
                TargetUpper = vm.LoopTargetInline,
                TargetLower = vm.LoopTargetFlush,
                TargetOff = vm.LoopTargetOff,
                UpperStallVoltage = vm.LoopUpperStallVoltage,
                UpperFlowVoltage = vm.LoopUpperFlowVoltage,
                UpperOffVoltage = vm.LoopUpperOffVoltage,
                LowerOffVoltage = vm.LoopLowerOffVoltage,
                LowerFlowVoltage = vm.LoopLowerFlowVoltage,
                LowerStallVoltage = vm.LoopLowerStallVoltage
            };
            _LoopValveController = new TwoWaySixPortValveController(twvpm);
        }

        private void InitializeTrapController(ValvesCalibrationViewModel vm, IMSController controller)
        {
            // Same shape as the loop setup, with M1M2 and M2M3 sides. Here the attempt count goes
            // through Convert.ToByte, which throws OverflowException for values outside 0 to 255.
            TwoWayValveParametersModel twvpm = new TwoWayValveParametersModel("Trap",
                controller,
                Belrador.Instruments.AutoSamplers.E7650.Directories.Paths.Current.Logs)
            {
                VoltageCap = 5,
                StepsPerFullRotation = 725000,
                AttemptDelay = TimeSpan.FromSeconds(2),
                MaxAttemptsCount = Convert.ToByte(vm.ValveMovementAttempts),
                UpperVoltageName = "M1M2",
                LowerVoltageName = "M2M3",
                TargetUpper = vm.TrapTargetM1M2,
                TargetLower = vm.TrapTargetM2M3,
                TargetOff = vm.TrapTargetOff,
                UpperStallVoltage = vm.TrapUpperStallVoltage,
                UpperFlowVoltage = vm.TrapUpperFlowVoltage,
                UpperOffVoltage = vm.TrapUpperOffVoltage,
                LowerOffVoltage = vm.TrapLowerOffVoltage,
                LowerFlowVoltage = vm.TrapLowerFlowVoltage,
                LowerStallVoltage = vm.TrapLowerStallVoltage
            };
            _TrapValveController = new TwoWayEightPortValveController(twvpm);
        }

        /// <summary>
        /// Only changes to the sensor's Value trigger a lookup; the property setter then publishes
        /// only if the mapped position differs.
        /// </summary>
        private void Loop_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                LoopValvePosition = TwoWayValveConverters.ReturnLoopValvePosition(
                    _LoopValveController.GetPosition(VoltageSensors.Loop.Value));
        }

        private void RaiseRotaryLoopValveChangedEvent()
        {
            _EventAggregator?.GetEvent<RotaryLoopValveChangedEvent>().Publish(
                new RotaryLoopValveChangedEventArgs(LoopValvePosition));
        }

        private void RaiseRotaryStreamValveChangedEvent()
        {
            _EventAggregator?.GetEvent<RotaryStreamValveChangedEvent>().Publish(
                new RotaryStreamValveChangedEventArgs(StreamSelectValvePosition));
        }

        private void RaiseRotaryTrapValveChangedEvent()
        {
            _EventAggregator?.GetEvent<RotaryTrapValveChangedEvent>().Publish(
                new RotaryTrapValveChangedEventArgs(TrapValvePosition));
        }

        /// <summary>
        /// Stream position mapping uses the encoder-voltage table, the same lookup as the wait
        /// check.
        /// </summary>
        private void Stream_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                StreamSelectValvePosition = _StreamValvePositions.GetPositionByEncoderVoltage(VoltageSensors.Stream.Value).Position;
        }

        private void Trap_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                TrapValvePosition = TwoWayValveConverters.ReturnTrapValvePosition(_TrapValveController.GetPosition(VoltageSensors.Trap.Value));
        }

        /// <summary>
        /// UnsubscribeFromEvents must detach exactly these three handlers, so any new sensor
        /// subscription needs a matching removal there.
        /// </summary>
        private void SubscribeToEvents()
        {
            VoltageSensors.Loop.PropertyChanged += Loop_PropertyChanged;
            VoltageSensors.Stream.PropertyChanged += Stream_PropertyChanged;
            VoltageSensors.Trap.PropertyChanged += Trap_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            VoltageSensors.Loop.PropertyChanged -= Loop_PropertyChanged;
            VoltageSensors.Stream.PropertyChanged -= Stream_PropertyChanged;
            VoltageSensors.Trap.PropertyChanged -= Trap_PropertyChanged;
        }

        private bool _Disposed;
        ~RVController() { Dispose(false); }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        /// <summary>
        /// Idempotent: a second call returns immediately. Only an explicit Dispose detaches the
        /// sensor handlers; the finalizer passes false and leaves them attached.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }
    }
}
