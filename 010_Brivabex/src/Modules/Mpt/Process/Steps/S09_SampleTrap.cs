/*
 * Runs the sample trapping step as a state machine over repeated Tick calls, sized by the sample
 * volume and with optional pulse evacuation. Volumes of 5 or more are metered through
 * FlowController. Flow may be stopped part way so the reservoir is evacuated again and flow
 * restarted, up to the method's number of attempts. Volumes from 1 up to 5 flush and isolate the
 * sample loop in timed stages. Timeouts scale with the attempt count and may let the step
 * continue. Finish closes valves and removes a heated 7650 sample from the oven.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    sealed class S09_SampleTrap : MptStepBase
    {
        #region Fields

        /// <summary>
        /// Stage of the large-volume sequence, kept between ticks; Start sets it to FlowStarting.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Time the current Stablizing wait began.
        /// </summary>
        private DateTime _DT;
        /// <summary>
        /// Number of re-evacuations done so far; the pressure-compensated offset is only calculated
        /// while it is zero.
        /// </summary>
        private int _EvacCount;
        /// <summary>
        /// Minutes after which Tick's own timeout check applies, set in the constructor.
        /// </summary>
        private double _SampleTimeOut;

        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;

        private TrapValvePositions _tv;
        private LoopValvePositions _lv;
        /// <summary>
        /// Set on the first tick with valves in place, so the position check runs only once.
        /// </summary>
        private bool _IsPositionValidChecked;

        /// <summary>
        /// Timers for the 6 second flush, equilibration and gripper stages of the small-volume
        /// path.
        /// </summary>
        private Stopwatch myStopWatch = new Stopwatch();
        private Stopwatch myStopWatch_2 = new Stopwatch();
        private Stopwatch myStopWatch_3 = new Stopwatch();
        /// <summary>
        /// Cleared once a timeout lets the step continue, so the check does not fire again on later
        /// ticks.
        /// </summary>
        private bool _CheckForTimeOut = true;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Each pulse evacuation attempt adds 5 minutes to both limits. For example, 3 attempts
        /// give TimeOutMinutes 75 and a sample timeout of 35. Zero attempts give 60 and 20, the
        /// same values the formula yields.
        /// </summary>
        public S09_SampleTrap(CoreBase core, MptParameters parameters) : base(core, parameters, "9")
        {
            if (Method.PulseEvacAttempts == 0)
            {
                TimeOutMinutes = 60; 
                _SampleTimeOut = 20;
            }
            else 
            {
                TimeOutMinutes = (Method.PulseEvacAttempts * 5) + 60;
                _SampleTimeOut =  (Method.PulseEvacAttempts * 5) + 20; 
            }
        }

        #endregion Constructors

        /// <summary>
        /// Runs the base finish first and keeps its result, then records data and closes valves.
        /// For a heated 7650 sample, the robot removes it from the oven, and a true reply clears
        /// IsSampleInOven. An exception is reported and makes Finish return false, whatever the
        /// base returned.
        /// </summary>
        protected override bool Finish()
        {
            var b = base.Finish();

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
                        SetError(ex.Message, true);
                        return false;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// The returned value comes from moving to the sample position, or is true at once for a
        /// zero volume. Volumes of 5 or more use M2M3 with loop Inline, 1 up to 5 turns both Off,
        /// and below 1 keeps the previous positions.
        /// </summary>
        protected override bool Start()
        {
            base.Start();

            if (SequenceItem.SampleVolume >= 5)
            {
                _tv = TrapValvePositions.M2M3;
                _lv = LoopValvePositions.Inline;
            }
            else if (SequenceItem.SampleVolume >= 1)
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }

            if (SequenceItem.SampleVolume == 0) return true;

            _CurrentOperation = CurrentOperation.FlowStarting;
            _TargetVolume = SequenceItem.SampleVolume;

            return GotoSamplePosition(Method.IsSampleHeated);
        }

        /// <summary>
        /// Ends any flow, records its data and finishes the step. The error is then reported with
        /// pressures and valve voltages read after the valves have closed.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            FlowEnding();
            Finish();

            var s = string.Format("SSV: {0} TV: {1} LV: {2}",
                      VoltageSensors.Stream.Value,
                      VoltageSensors.Trap.Value,
                      VoltageSensors.Loop.Value
                     );

            SetError(String.Format("Sample Timed Out. " +
                                   "End Sys: {0}. End Res:{1}. {2}",
                                    PressureSensors.System.Value.ToString("N2"),
                                    PressureSensors.Reservoir.Value.ToString("N2"),
                                    s), true);
        }

        /// <summary>
        /// Called repeatedly while the step timer runs; every path either returns to wait or ends
        /// at the final StopTimer. A zero volume stops at once. A volume above 0 but below 1
        /// reaches neither branch and goes straight to the end.
        /// </summary>
        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            // The stream valve position comes from GetStreamSelectPosition; while setting valves
            // reports failure, the tick ends here.
            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), _tv, _lv)) return;

            // An invalid position ends only this tick; later ticks carry on because the flag is
            // already set.
            if (!_IsPositionValidChecked)
            {
                _IsPositionValidChecked = true;

                if (!IsPositionValid(Method.IsSampleHeated))
                {
                    return;
                }
            }

            ControlHeater1(Method.Trap1TrappingTemperature);

            if (SequenceItem.SampleVolume >= 5)
            {
                // The first two branches continue when half or more of the setpoint has flowed
                // (TotalVolume 30 of 50 gives 0.6), or when continue-on-error is on and the sample
                // is within range. Each closes the reservoir isolation valve and turns Flowing
                // into FlowEnding, which the switch below handles in this same tick; other stages
                // such as ReEvac keep running.
                if (_CheckForTimeOut && Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    if (FlowController.TotalVolume / FlowController.VolumeSetpoint >= 0.5)
                    {
                        SetError("Sample Volume Trapping Timed Out. Continuing on", false);

                        Valves.ResIsoValve = false;

                        if (_CurrentOperation == CurrentOperation.Flowing)
                            _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else if (Configuration.IsContinueOnErrorEnabled && GetIsSampleWithinRange())
                    {
                        var s = string.Format("SSV: {0} TV: {1} LV: {2}",
                                            VoltageSensors.Stream.Value,
                                            VoltageSensors.Trap.Value,
                                            VoltageSensors.Loop.Value
                                           );

                        SetError(String.Format("C.O.E. Sampling Timed Out. " +
                                                "Coninuing on",
                                                PressureSensors.System.Value.ToString("N2"),
                                                PressureSensors.Reservoir.Value.ToString("N2"),
                                                s), false);

                        Valves.ResIsoValve = false;

                        if (_CurrentOperation == CurrentOperation.Flowing)
                            _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else
                    {
                        // With continue-on-error below the minimum, the sample is flagged as
                        // errored instead of stopping the run. Any active flow then ends and
                        // timeout checks stop.
                        if (Configuration.IsContinueOnErrorEnabled && !GetIsSampleWithinRange())
                        {
                            var s1 = string.Format("SSV: {0} TV: {1} LV: {2}",
                                            VoltageSensors.Stream.Value,
                                            VoltageSensors.Trap.Value,
                                            VoltageSensors.Loop.Value
                                           );

                            SetError(String.Format("C.O.E. Sampling Timed Out. " +
                                                   "Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                                    PressureSensors.System.Value.ToString("N2"),
                                                    PressureSensors.Reservoir.Value.ToString("N2"),
                                                    s1), false);

                            Parameters.IsSampleErrored = true;

                            Valves.ResIsoValve = false;

                            if (_CurrentOperation == CurrentOperation.Flowing)
                                _CurrentOperation = CurrentOperation.FlowEnding;

                            _CheckForTimeOut = false;
                            return;
                        }

                        // Without continue-on-error, the timeout is reported with ending pressures
                        // and valve voltages, and IsTimedOut is set.
                        var s2 = string.Format("SSV: {0} TV: {1} LV: {2}",
                                  VoltageSensors.Stream.Value,
                                  VoltageSensors.Trap.Value,
                                  VoltageSensors.Loop.Value
                                 );

                        SetError(string.Format("Sampling Timeout. " +
                                               "Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                               PressureSensors.System.Value.ToString("N2"),
                                               PressureSensors.Reservoir.Value.ToString("N2"),
                                               s2), true);

                        IsTimedOut = true;
                        return;
                    }
                }

                // Feeds reservoir pressure to the flow controller on every tick of the
                // large-volume path, in every stage.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:

                        // Evacuation is skipped only for targets up to 250 with reservoir pressure
                        // at or below 3. While IsEvacuatingReservoir reports true, the tick ends
                        // here.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir()) return;

                        Valves.EvacReservoir = false;

                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Stablizing:

                        // Also reached after ReEvac; waits 6 seconds from _DT before flow
                        // restarts.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }
                        _CurrentOperation = CurrentOperation.FlowStarting;
                        return;

                    case CurrentOperation.FlowStarting:

                        // Targets under 40 flow at a fixed 20, otherwise at the method's sample
                        // rate. Rates under 40 start from the low-flow DAC, and others from the
                        // high-flow DAC.
                        if (_TargetVolume < 40) _TargetFlowRate = 20;
                        else _TargetFlowRate = Method.SampleTrappingFlowRate;

                        if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        // The offset stays 0 on restarts after a re-evacuation, because the SVC
                        // calculation below only runs while _EvacCount is zero.
                        var totalVolumeOffset = 0d;

                        // Get TotalVolume from SVC
                        if (Method.IsPresCompCalcEnabled && _EvacCount == 0)
                        {
                            // Uses the system pressure stored during sample preflush. If the
                            // offset already reaches the target, the controller only gets the data
                            // through SetData and no flow starts. The next tick then records it in
                            // FlowEnding.
                            totalVolumeOffset = SVC.GetSVC(
                                _TargetVolume,
                                PressureSensors.System.Value,
                                Parameters.SamplePreflushPressure,
                                Method.InstrumentVolume);

                            if (totalVolumeOffset >= _TargetVolume)
                            {
                                FlowController.SetData(
                                    _TargetFlowRate,
                                    _TargetVolume,
                                    _StartingPVDac,
                                    totalVolumeOffset,
                                    PressureSensors.Reservoir.Value,
                                    PressureSensors.System.Value);

                                _CurrentOperation = CurrentOperation.FlowEnding;

                                return;
                            }
                        }

                        // In pulse evacuation, when the controller reports ExtendedVolume above 0,
                        // the starting DAC is raised to 20 below FinalDAC if that is higher. For
                        // example, FinalDAC 150 with a starting DAC of 100 gives 130, while a
                        // FinalDAC of 120 leaves 100 unchanged. The raised value passes through
                        // Bytes.LimitToByte before being stored.
                        if (Method.PulseEvacType.IsEnabled() && FlowController.ExtendedVolume > 0)
                        {
                            if (FlowController.FinalDAC - 20 > _StartingPVDac)
                            {
                                _StartingPVDac = Bytes.LimitToByte(FlowController.FinalDAC - 20);
                            }
                        }

                        StartFlow();

                        SetStatus("Flow starting");

                        // Starts metered flow toward the target with the offset and current
                        // pressures and a 10 minute limit; the next tick is Flowing.
                        FlowController.StartFlowing(
                        _TargetFlowRate,
                        _TargetVolume,
                        _StartingPVDac,
                        totalVolumeOffset,
                        PressureSensors.Reservoir.Value,
                        PressureSensors.System.Value,
                        10); // maxMinutes

                        _CurrentOperation = CurrentOperation.Flowing;
                        return;

                    case CurrentOperation.Flowing:

                        // *this is for pulse evac mode
                        if (Method.PulseEvacType.IsEnabled() & FlowController.TotalVolume < _TargetVolume)
                        {
                            if (Method.PulseEvacType == PulseEvacMode.Mode1)
                            {
                                if (IsPulseEvac1Criteria())
                                {
                                    FlowController.StopFlowing();
                                    _CurrentOperation = CurrentOperation.ReEvac;
                                    return;
                                }
                            }
                            else if (Method.PulseEvacType == PulseEvacMode.Mode2)
                            {
                                if (IsPulseEvac2Criteria())
                                {
                                    FlowController.StopFlowing();

                                    _CurrentOperation = CurrentOperation.ReEvac;
                                    return;
                                }
                            }

                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus(string.Format("Sample Flowing {0}", FlowController.VolumeStatus));
                            return;
                        }
                        else if (!Method.PulseEvacType.IsEnabled() && FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus(string.Format("Sample Flowing {0}", FlowController.VolumeStatus));
                            return;
                        }

                        _CurrentOperation = CurrentOperation.FlowEnding;

                        return;

                    case CurrentOperation.FlowEnding:

                        SetStatus("Finished Flowing");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;

                    case CurrentOperation.ReEvac:

                        // Stops flow and evacuates across ticks until IsEvacuatingReservoir is
                        // false, then counts the attempt. With 2 attempts allowed, counts 1 and 2
                        // return to Stablizing for a restart, and count 3 goes to FlowEnding.
                        StopFlow();

                        if (IsEvacuatingReservoir()) return;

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

                    case CurrentOperation.Finishing:
                        break;
                }
            }
            else if (SequenceItem.SampleVolume >= 1)
            {

                // Small-volume path for volumes from 1 up to 5. Before the flush timer starts, the
                // loop valve is commanded to Flush with a 2 second sleep and a return each tick,
                // until the position reads Flush.
                if (!myStopWatch.IsRunning)
                {
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush)
                    { }
                    else
                    {
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush);
                        Thread.Sleep(2000);
                        return;
                    }
                }

                if (!myStopWatch.IsRunning) myStopWatch.Start();

                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {
                    // The reservoir isolation valve stays open for the first 6 seconds to flush
                    // the loop, then closes.
                    Valves.ResIsoValve = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);
                    return;
                }

                Valves.ResIsoValve = false;

                if (!myStopWatch_2.IsRunning) myStopWatch_2.Start();

                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);
                    return;
                }

                // Only for a 7650 sample at inlet one. The gripper raise command is sent on every
                // tick that reaches here, and the 6 second wait starts on the first.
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

                // The loop valve is moved to Off one 2 second attempt per tick; then flow data is
                // recorded with the requested volume.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                { }
                else
                {
                    SetStatus("Setting Loop Valve to Off");
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    Thread.Sleep(2000);
                    return;
                }

                Record1ccFlowRateData();
            }

            // Zeroes the proportional valve on every path that ends the step here, then stops the
            // timer.
            Valves.ProportionalValveDAC = 0;
            StopTimer();
        }

        #region Methods

        /// <summary>
        /// Shared end of flow for the normal path, continuing timeouts and OnTimeOut. It stops the
        /// controller and records sample flow data before Clear is called. It then zeroes the
        /// proportional valve and calls StopFlow.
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
        /// Records sample flow data, then overwrites QA/QC rate and rate setpoint with 0, and both
        /// volumes with the requested volume rounded to 2 places.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.Sample);
            
            QAQCModel.Flow.FlowRate = 0;
            QAQCModel.Flow.FlowRateSetpoint = 0;
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.SampleVolume,2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.SampleVolume,2);
        }

        /// <summary>
        /// Returns false only for a target of at most 250 with reservoir pressure at most 3, e.g.
        /// target 100 at 2.5; a target of 300 always evacuates.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 250 && PressureSensors.Reservoir.Value <= 3)
            {
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Mode 1 re-evacuates when reservoir pressure reaches the cutoff, or when system and
        /// reservoir pressures are within the allowed difference. For example, system 14.0 and
        /// reservoir 13.8 with a difference of 0.5 meet it. The attempt limit is applied in ReEvac.
        /// </summary>
        private bool IsPulseEvac1Criteria()
        {
            if (PressureSensors.Reservoir.Value >= Method.PulseEvacReservoirCutOff
                | Math.Abs(PressureSensors.System.Value - PressureSensors.Reservoir.Value) <= Method.PulseEvacReservoirDiff)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mode 2 re-evacuates once delivered Volume passes the volume cutoff, but only while fewer
        /// than the allowed attempts have been made.
        /// </summary>
        private bool IsPulseEvac2Criteria()
        {
            if (FlowController.Volume > Method.PulseEvacVolumeCutOff && _EvacCount < Method.PulseEvacAttempts)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The ratio is rounded to 2 places, then multiplied by 100. For example, TotalVolume 37 of
        /// 50 gives 0.74, so 74, which is compared with the configured minimum. It is only called
        /// from the large-volume timeout, where SampleVolume is at least 5.
        /// </summary>
        private bool GetIsSampleWithinRange()
        {
            double volumePercentage = Math.Round(FlowController.TotalVolume / SequenceItem.SampleVolume, 2) * 100;

            if (volumePercentage < Configuration.AcceptableMinSampleVolumePercentage) return false;

            return true;
        }

        #endregion Methods

        /// <summary>
        /// Stages of the large-volume path, including ReEvac for pulse evacuation; Tick acts on the
        /// stored stage and moves it forward.
        /// </summary>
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
    }
}
