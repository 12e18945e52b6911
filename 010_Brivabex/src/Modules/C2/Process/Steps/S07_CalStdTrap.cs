/*
 * Traps calibration standard by one of two paths chosen from the sequence item's volume. A volume
 * of 0 ends on the first tick. A volume of 5 or more runs the same flow-controlled state machine
 * as the internal standard step, with the flow rate clamped to 5 to 30 and its own 300-minute
 * timeout check. A volume from 1 up to 5 flushes the loop, switches the stream valve to
 * Position12, equilibrates and turns the loop valve off. Start picks trap and loop positions for
 * the chosen path, and every tick first requires stream Position4 with those positions.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using System.Threading;
using System.Diagnostics;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S07_CalStdTrap : C2StepBase
    {
        #region Fields

        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        private double _TotalVolumeOffset;
        /// <summary>
        /// Set in Start only for volumes of 1 or more. For a non-zero volume below 1 neither branch
        /// assigns them, and Tick skips both paths and reaches StopTimer once the valves report
        /// set.
        /// </summary>
        TrapValvePositions _tv;
        LoopValvePositions _lv;
        /// <summary>
        /// The constructor overwrites this with 300, which Tick compares against Elapsed in
        /// minutes.
        /// </summary>
        private readonly int _SampleTimeOut = 20;

        /// <summary>
        /// These time the loop flush phase and the equilibration phase. Neither is reset, so each
        /// phase runs only once per instance.
        /// </summary>
        Stopwatch myStopWatch = new Stopwatch();
        Stopwatch myStopWatch_2 = new Stopwatch();

        #endregion Fields

        #region Constructors

        public S07_CalStdTrap(CoreBase core, C2Parameters parameters) : base(core, parameters, "7")
        {
            GroupId = "7";
            // With the base timeout off, the flow path relies on Tick's own check against
            // _SampleTimeOut.
            IsTimeOutEnabled = false;
            _SampleTimeOut = 300;
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // Stops and records flow before Finish turns all valves off, then raises an error
            // carrying the final pressures and valve voltages.
            FlowEnding();
            Finish();
            var opt1 = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Cal. Std. Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {opt1}"
                , true
                );
        }

        protected override bool Start()
        {
            _TargetVolume = SequenceItem.CalStdVolume;

            // Volumes of 5 or more trap through M2M3 with the loop inline. Volumes from 1 up to 5
            // keep trap and loop off, because that path drives the loop valve itself in Tick.
            if (SequenceItem.CalStdVolume >= 5)
            {
                _tv = TrapValvePositions.M2M3;
                _lv = LoopValvePositions.Inline;
            }
            else if (SequenceItem.CalStdVolume >= 1)
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }
            return base.Start();
        }

        protected override void Tick()
        {
            // A zero volume means no calibration standard, so the step ends before any valve
            // moves.
            if (SequenceItem.CalStdVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position4, _tv,_lv)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            if (SequenceItem.CalStdVolume >= 5)
            {
                // Past 300 minutes, 60 of a 100 setpoint gives 0.6, which meets 0.5, so the error
                // is reported, flow is ended and the switch falls through to StopTimer. By
                // contrast, 40 of 100 gives 0.4, so IsTimedOut is set and the tick returns without
                // stopping the timer.
                if (Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    if ((FlowController.Volume / FlowController.VolumeSetpoint) >= 0.5)
                    {
                        SetError("Cal. Std. Timed Out. Continuing on");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                    }
                    else
                    {
                        var opt1 = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
                        SetError($"Cal. Std. Time Out. Ending System Psia: {PressureSensors.System.Value}. Ending Reservoir Psia:{PressureSensors.Reservoir.Value}. {opt1}"
                            , true
                            );
                        IsTimedOut = true;
                        return;
                    }
                }

                // Sampled only on the flow path, after the timeout check.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        {
                            //Closeout evacuation of reservoir,
                            //start flow
                            if (IsEvacuatingReservoirNecessary()
                                )
                                if (IsEvacuatingReservoir(false)) return;
                            // Evacuation is waited out only when IsEvacuatingReservoirNecessary
                            // says so. Either way the evacuation valve is then closed and the
                            // 6-second stabilizing wait begins.
                            Valves.CtsEvacReservoir = false;
                            _DT = DateTime.Now;
                            _CurrentOperation = CurrentOperation.Stablizing;
                            return;
                        }

                    case CurrentOperation.Stablizing:
                        //Wait about 6 seconds after CtsEvacReservoir is closed to allow system to stabilize
                        {
                            if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                            {
                                SetStatus("Stabilizing");
                            }
                            else
                            {
                                _CurrentOperation = CurrentOperation.FlowStarting;
                            }

                            return;
                        }

                    case CurrentOperation.FlowStarting:
                        {
                            // Keep the commanded flow between 5 and 30 ccpm.
                            _TargetFlowRate = Method.CalStdTrappingFlowRate;
                            // For example, a method rate of 45 becomes 30 and one of 2 becomes 5;
                            // both then take the low-flow starting DAC.
                            if (_TargetFlowRate > 30)
                                _TargetFlowRate = 30;
                            else if (_TargetFlowRate < 5)
                                _TargetFlowRate = 5;

                            // Adjust the Starting Point DAC based on flow rate.
                            if (_TargetFlowRate < 40)
                                _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                            else
                                _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                            // GetSVC receives the calibration preflush pressure stored by the
                            // flush step. If the resulting offset covers the whole target, the
                            // controller is loaded without flowing and the next tick goes to
                            // FlowEnding.
                            if (Method.IsPresCompCalcEnabled)
                            {
                                _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.CalibrationStandardPreflushPressure, Method.InstrumentVolume);

                                //To keep from trapping more volume than required, trap only what is necesssary.
                                if (_TotalVolumeOffset >= _TargetVolume)
                                {
                                    FlowController.SetData(
                                        _TargetFlowRate,
                                        _TargetVolume,
                                        _StartingPVDac,
                                        _TotalVolumeOffset,
                                        PressureSensors.Reservoir.Value,
                                        PressureSensors.System.Value
                                        );

                                    _CurrentOperation = CurrentOperation.FlowEnding;
                                    return;
                                }
                            }

                            StartFlow();
                            SetStatus("Flow starting");

                            // The final argument is 5 here, where the internal standard step
                            // passes 10.
                            FlowController.StartFlowing(
                                _TargetFlowRate,
                                _TargetVolume,
                                _StartingPVDac,
                                _TotalVolumeOffset,
                                PressureSensors.Reservoir.Value,
                                PressureSensors.System.Value,
                                5
                                );

                            _CurrentOperation = CurrentOperation.Flowing;
                            return;
                        }

                    case CurrentOperation.Flowing:
                        {
                            // Each tick below target pushes the controller's next DAC to the
                            // proportional valve.
                            if (FlowController.Volume < _TargetVolume)
                            {
                                Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                                SetStatus($"Cal. Std. Flowing {FlowController.VolumeStatus}");
                            }
                            else
                            {
                                _CurrentOperation = CurrentOperation.FlowEnding;
                            }

                            return;
                        }

                    case CurrentOperation.FlowEnding:
                        {
                            SetStatus("Cal. Std. Finished Flowing");
                            FlowEnding();
                            _CurrentOperation = CurrentOperation.Finishing;
                            return;
                        }

                    case CurrentOperation.Finishing:
                        break;
                }
            }
            else if (SequenceItem.CalStdVolume >= 1)
            {
                //Per PC002, if it is already in the flush loop position, it does not reposition.
                if (!myStopWatch.IsRunning)
                {
                    // Checked only before the flush stopwatch starts. If the loop valve is not in
                    // Flush, it is commanded there, the thread sleeps 2 seconds and the tick
                    // returns so the position is re-read next tick.
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition ==
                        LoopValvePositions.Flush)
                    {
                    }
                    else
                    {
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush);
                        System.Threading.Thread.Sleep(2000);
                        return;
                    }
                }

                // Starting the stopwatch marks the loop valve as handled, so later ticks skip the
                // position check above.
                if (!myStopWatch.IsRunning)
                    myStopWatch.Start();

                // Go about 6 seconds
                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {
                    Valves.CtsLoopFlush = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);
                    return;
                }
                else
                {
                    Valves.CtsLoopFlush = false;
                }

                // Checked on every tick after the flush, using the same pattern of set, sleep 2
                // seconds and return until the valve reads Position12.
                if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition ==
                                       EightPortValvePositions.Position12)
                {

                }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.Position12);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }

                // Equilibration is timed only after the stream valve reads Position12.
                if (!myStopWatch_2.IsRunning)
                    myStopWatch_2.Start();

                // Go about 6 seconds
                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);
                    return;
                }

                // Last move is the loop valve to Off; once it reads Off, the branch falls through
                // to StopTimer.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition ==
                    LoopValvePositions.Off)
                {
                }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }
            }

            StopTimer();
        }

        private void FlowEnding()
        {
            // Records flow data as calibration standard. The normal end, the 300-minute continue
            // path and OnTimeOut all use it.
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.CalibrationStandard);
            FlowController.Clear();

            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        private bool IsEvacuatingReservoirNecessary()
        {
            // For example, a 200 target with the reservoir at 2.5 skips evacuation, while a 300
            // target, or the reservoir at 3.5, evacuates first.
            if (_TargetVolume <= 250 &&
                PressureSensors.Reservoir.Value <= 3.0
                ) return false;

            return true;
        }

        #endregion Methods

        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing
        }
    }
}
