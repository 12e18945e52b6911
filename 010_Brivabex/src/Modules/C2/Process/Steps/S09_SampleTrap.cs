/*
 * Runs the sample-trapping step as a state machine that advances by one stage per tick. For sample
 * volumes of 5 or more, Tick sets valves and heaters, then drives a flow controller through
 * reservoir evacuation, a 6-second stabilizing pause, flow start, metered flow, optional pulse
 * re-evacuation and flow end, with _CurrentOperation holding the stage between ticks. For volumes
 * from 1 up to 5, it instead runs timed loop flush, equilibrate and optional gripper-raise phases
 * on three stopwatches, then turns the loop valve off. Start moves to the sample position, and
 * Finish records data, closes valves and may pull a heated sample from the oven.
 */
using System;
using System.Linq;
using System.Diagnostics;

using Belrador.Common.Extensions.Format;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.C2.Process.Parameters;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S09_SampleTrap : C2StepBase
    {
        /// <summary>
        /// Stage of the large-volume flow state machine, kept across ticks; its default of Nothing
        /// makes the first such tick begin with the reservoir evacuation check.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Times the 6-second loop flush of the small-volume path; it is started only after the
        /// loop valve reads Flush.
        /// </summary>
        private Stopwatch myStopWatch = new Stopwatch();
        /// <summary>
        /// Started once the flush phase is over; times the 6-second equilibration.
        /// </summary>
        private Stopwatch myStopWatch_2 = new Stopwatch();
        /// <summary>
        /// Times the 6-second gripper raise, used only for inlet one with an E7650 inlet type.
        /// </summary>
        private Stopwatch myStopWatch_3 = new Stopwatch();

        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing,
            ReEvac
        }

        /// <summary>
        /// Wall-clock start of the stabilizing pause, set when leaving Nothing or ReEvac and
        /// compared against 6 seconds.
        /// </summary>
        private DateTime _DT;
        /// <summary>
        /// Count of completed pulse re-evacuations; pressure compensation applies only while it is
        /// zero, and it is compared with Method.PulseEvacAttempts to decide when to stop
        /// re-evacuating.
        /// </summary>
        private int _EvacCount;
        /// <summary>
        /// Compared with Elapsed.TotalMinutes, so 300 allows 300 minutes of sampling.
        /// </summary>
        private int _SampleTimeOut;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Set before IsPositionValid runs, so the check happens on only one tick; a failed check
        /// returns from that tick alone.
        /// </summary>
        private bool _IsPositionValidChecked;

        public S09_SampleTrap(CoreBase core, C2Parameters parameters) : base(core, parameters, "9")
        {
            // The base timeout is switched off; Tick enforces its own limit through
            // _SampleTimeOut.
            IsTimeOutEnabled = false;
            _SampleTimeOut = 300;
        }

        /// <summary>
        /// Records end data and closes all valves before any robot move. For 7650 samples with a
        /// heated method, IsSampleInOven is cleared only when RemoveFromOven returns true; an
        /// exception is reported and Finish returns false without calling base.Finish.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            if (GetIs7650Sample())
            {
                if (Method.IsSampleHeated)
                {
                    SetStatus("Removing Sample from Oven");
                    try
                    {
                        if (Instrument.Instrument7650.RobotCommands.RemoveFromOven(SequenceItem.PositionName)) Parameters.IsSampleInOven = false;
                    }
                    catch (Exception ex)
                    {
                        SetError(ex.Message);
                        return false;
                    }
                }
            }

            return base.Finish();
        }

        /// <summary>
        /// Stops and records flow, runs Finish, then reports an error carrying the final system and
        /// reservoir pressures to two decimals and the stream, trap and loop voltage readings.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            FlowEnding();
            Finish();

            var IMSStatus = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";

            SetError($"Sample Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {IMSStatus}");
        }

        /// <summary>
        /// A zero sample volume starts the base step without positioning. Otherwise the target
        /// volume is captured, and base.Start runs only when GotoSamplePosition succeeds; a failed
        /// move returns false.
        /// </summary>
        protected override bool Start()
        {
            if (SequenceItem.SampleVolume == 0) return base.Start();

            _TargetVolume = SequenceItem.SampleVolume;

            var result = GotoSamplePosition( Method.IsSampleHeated);
            if (result) return base.Start();
            return result;
        }

        protected override void Tick()
        {
            // The large-volume path puts the trap at M2M3 with the loop inline, and the 1-to-5
            // path turns both off. Tick returns until the valves report success, so nothing below
            // runs first; volumes below 1 set no valves.
            if (SequenceItem.SampleVolume >= 5)
            {
                if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
            }
            else if (SequenceItem.SampleVolume >= 1)
            {
                if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.Off, LoopValvePositions.Off)) return;
            }

            if (!_IsPositionValidChecked)
            {
                _IsPositionValidChecked = true;
                if (!IsPositionValid(Method.IsSampleHeated)) return;
            }

            // Trapping setpoints are reapplied on every tick that gets past valve setup, whatever
            // the stage.
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3);

            if (SequenceItem.SampleVolume >= 5)
            {
                // On timeout, flow is wound down with a non-fatal error when half the setpoint
                // volume is in, or when continue-on-error is on and the volume is acceptable; only
                // a Flowing stage is advanced, and other stages carry on.
                if (Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    // For example, Volume 60 against a setpoint of 100 gives 0.6, which passes
                    // this test.
                    if (FlowController.Volume / FlowController.VolumeSetpoint >= .5)
                    {
                        SetError("Sample Volume Timed Out. Continuing on", false);
                        if (_CurrentOperation == CurrentOperation.Flowing) _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    else if (Configuration.IsContinueOnErrorEnabled && GetIsSampleWithinRange())
                    {
                        var IMSStatus = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";

                        SetError($"C.O.E. Sampling Timed Out. Continuing on", false);
                        if (_CurrentOperation == CurrentOperation.Flowing) _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    else
                    {
                        // With continue-on-error and too little volume, the sample is marked
                        // errored and the error is non-fatal. Flow is ended here and the step
                        // stops its timer.
                        if (Configuration.IsContinueOnErrorEnabled && !GetIsSampleWithinRange())
                        {
                            var IMSStatus = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";

                            SetError($"C.O.E. Sampling Timed Out. Ending System Psia: {PressureSensors.System.Value.ToString("N2")}. Ending Reservoir Psia:{PressureSensors.Reservoir.Value.ToString("N2")}. {IMSStatus}", false);
                            Parameters.IsSampleErrored = true;

                            if (_CurrentOperation != CurrentOperation.Finishing) FlowEnding();
                            StopTimer();
                            return;

                        }

                        // This error omits the non-fatal false argument and raises IsTimedOut; the
                        // tick returns with the flow stage unchanged.
                        var IMSStatusError = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";

                        SetError($"Sampling Time Out. Ending System Psia: {PressureSensors.System.Value.ToString("N2")}. Ending Reservoir Psia:{PressureSensors.Reservoir.Value.ToString("N2")}. {IMSStatusError}");


                        IsTimedOut = true;
                        return;
                    }
                }

                // Reservoir pressure is fed to the flow controller on every tick of the
                // large-volume path, including Finishing.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    // Evacuates only when needed, returning on each tick while
                    // IsEvacuatingReservoir reports it is still running; then the evac valve is
                    // closed and the stabilizing clock starts.
                    case CurrentOperation.Nothing:
                        if (IsEvacuatingReservoirNecessary()) if (IsEvacuatingReservoir()) return;
                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Stablizing:
                        // Holds for 6 seconds of wall-clock time after _DT before flow may start.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowStarting;
                        }
                        return;

                    case CurrentOperation.FlowStarting:

                        // The method rate is clamped to 5..30: 50 becomes 30, and 2 becomes 5.
                        _TargetFlowRate = Method.SampleTrappingFlowRate;
                        if (_TargetFlowRate > 30) _TargetFlowRate = 30;
                        else if (_TargetFlowRate < 5) _TargetFlowRate = 5;

                        // The proportional valve's starting DAC is chosen by flow-rate band, split
                        // at 40.
                        if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        var svcOffset = 0.0;
                        // Pressure compensation applies only before any re-evacuation. If the
                        // computed offset already covers the target volume, the controller is
                        // loaded through SetData without starting flow, and the stage jumps to
                        // FlowEnding.
                        if (Method.IsPresCompCalcEnabled && _EvacCount == 0)
                        {
                            svcOffset = Brivabex.Infrastructure.Utils.SVC.GetSVC(_TargetVolume, PressureSensors.System.Value,
                        Parameters.SamplePreflushPressure, Method.InstrumentVolume);

                            if (svcOffset >= _TargetVolume)
                            {
                                FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, svcOffset,
                                    PressureSensors.Reservoir.Value, PressureSensors.System.Value);

                                _CurrentOperation = CurrentOperation.FlowEnding;

                                return;
                            }
                        }

                        // On a pulse-vac restart with extended volume, flow resumes from the
                        // controller's last DAC minus 20 when that exceeds the start value; for
                        // example, FinalDAC 150 over a start of 100 gives 130, limited to a byte.
                        if (IsPulseVac() && FlowController.ExtendedVolume > 0 && FlowController.FinalDAC - 20 > _StartingPVDac)
                        {
                            _StartingPVDac = (FlowController.FinalDAC - 20).LimitToByte();
                        }


                        // Flow is opened before the controller starts metering against the target
                        // rate and volume.
                        StartFlow();
                        SetStatus("Flow starting");
                        FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, svcOffset,
                            PressureSensors.Reservoir.Value, PressureSensors.System.Value, 5);
                        _CurrentOperation = CurrentOperation.Flowing;
                        return;

                    case CurrentOperation.Flowing:
                        // Pulse mode measures TotalVolume against the target, whereas plain mode
                        // uses Volume. Mode 1 or mode 2 criteria can stop flow and switch to
                        // ReEvac; otherwise the valve DAC follows the controller.
                        if (IsPulseVac() & FlowController.TotalVolume < _TargetVolume)
                        {
                            if (Method.PulseEvacType.IsMode1())
                            {
                                if (IsPulseEvac1Criteria())
                                {
                                    FlowController.StopFlowing();
                                    _CurrentOperation = CurrentOperation.ReEvac;

                                    return;
                                }
                            }
                            else if (Method.PulseEvacType.IsMode2())
                            {
                                if (IsPulseEvac2Criteria())
                                {
                                    FlowController.StopFlowing();
                                    _CurrentOperation = CurrentOperation.ReEvac;

                                    return;
                                }
                            }

                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus("Sample Flowing");

                        }
                        else
                        {
                            // Plain mode flows until Volume reaches the target. This else also
                            // catches pulse mode once TotalVolume reaches the target.
                            if (!IsPulseVac() && FlowController.Volume < _TargetVolume)
                            {
                                Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                                SetStatus("Sample Flowing");
                            }
                            else _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        return;

                    // Ends flow once and moves to Finishing, so the next tick leaves the switch.
                    case CurrentOperation.FlowEnding:
                        SetStatus("Finished Flowing");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;
                    case CurrentOperation.ReEvac:
                        // Waits for the evacuation, then counts the attempt. With
                        // PulseEvacAttempts at 2, the third completed re-evac ends flow; earlier
                        // ones return to Stablizing and a fresh FlowStarting without pressure
                        // compensation.
                        StopFlow();
                        if (IsEvacuatingReservoir()) return;
                        Valves.EvacReservoir = false;
                        _DT = DateTime.Now;
                        _EvacCount++;
                        if (_EvacCount > Method.PulseEvacAttempts)
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.Stablizing;
                        }
                        return;
                    // Only Finishing breaks out to the DAC reset and StopTimer below; every other
                    // stage returns.
                    case CurrentOperation.Finishing:
                        break;
                }
            }
            else if (SequenceItem.SampleVolume >= 1)
            {
                #region GridSampling
                // The loop valve must read Flush before the flush timer starts; otherwise it is
                // set, the thread blocks 2 seconds, and the next tick checks again.
                if (!myStopWatch.IsRunning)
                {
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush) { }
                    else
                    {
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush);
                        System.Threading.Thread.Sleep(2000);
                        return;
                    }
                }

                if (!myStopWatch.IsRunning) myStopWatch.Start();

                // Flush
                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {
                    Valves.CtsLoopFlush = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);

                    return;
                }

                Valves.CtsLoopFlush = false;

                // Equilibrate
                if (!myStopWatch_2.IsRunning) myStopWatch_2.Start();
                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);

                    return;
                }

                // RaiseGripper is called on every tick while its stopwatch is under 6 seconds, and
                // once more on the tick that passes.
                if (SequenceItem.Inlet == InletPositionTypes.One && SequenceItem.InletType == InletTypes.E7650)
                {
                    Instrument.Instrument7650.RobotCommands.RaiseGripper();

                    if (!myStopWatch_3.IsRunning) myStopWatch_3.Start();
                    if (myStopWatch_3.Elapsed.TotalSeconds < 6)
                    {
                        SetStatusBySeconds("Raising Gripper", myStopWatch_3.Elapsed.TotalSeconds, 6);
                        return;
                    }
                }

                // The step ends only on a tick where the loop valve already reads Off; setting it
                // blocks 2 seconds and returns.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off) { }
                else
                {
                    SetStatus("Setting Loop Valve to Off");
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }


                #endregion
            }

            // Reached from Finishing, from a completed small-volume path, or directly when the
            // sample volume is below 1.
            Valves.ProportionalValveDAC = 0;
            StopTimer();
        }

        /// <summary>
        /// Stops the controller and records sample flow data before the controller is cleared, then
        /// zeroes the valve DAC and stops flow.
        /// </summary>
        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.Sample);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        /// <summary>
        /// Evacuation is skipped only for a target of 250 or less with the reservoir at 3 or less;
        /// for example, 200 and 2.5 skip it, while a target of 300 always evacuates.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 250 && PressureSensors.Reservoir.Value <= 3)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// True when reservoir pressure reaches the cutoff, or when system and reservoir pressures
        /// are within PulseEvacReservoirDiff of each other.
        /// </summary>
        private bool IsPulseEvac1Criteria()
        {
            if ((PressureSensors.Reservoir.Value >= Method.PulseEvacReservoirCutOff)
                | (Math.Abs(PressureSensors.System.Value - PressureSensors.Reservoir.Value) <= Method.PulseEvacReservoirDiff))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True once the metered volume passes the cutoff while re-evacuation attempts remain.
        /// </summary>
        private bool IsPulseEvac2Criteria()
        {
            if (FlowController.Volume > Method.PulseEvacVolumeCutOff && _EvacCount < Method.PulseEvacAttempts)
            {
                return true;
            }
            else
                return false;
        }

        private bool IsPulseVac()
        {
            if (Method.PulseEvacType.IsEnabled()) return true;
            return false;
        }

        private bool GetIsSampleWithinRange()
        {
            // The ratio is rounded to two places and then scaled; 47 of 50 gives 0.94, which
            // becomes 94. A value equal to the minimum percentage counts as within range.
            var percentFolled = Math.Round(FlowController.Volume / SequenceItem.SampleVolume, 2) * 100;

            if (percentFolled < Configuration.AcceptableMinSampleVolumePercentage) return false;

            return true;
        }
    }
}
