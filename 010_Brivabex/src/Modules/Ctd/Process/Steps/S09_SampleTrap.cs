/*
 * Runs the sample-trapping step as a state machine driven by repeated Tick calls, with the trap
 * and loop valve positions picked in Start from the sample volume. For volumes of 5 or more, each
 * Tick advances at most one stage: optional reservoir evacuation, a 6 second settle, flow start,
 * metered flow under FlowController, optional pulse re-evacuation cycles, then flow end. A sample
 * timeout on that path may warn and cut flow short, or flag an error. Volumes from 1 up to 5
 * instead run a timed sequence on three stopwatches: loop flush, equilibrate, optional gripper
 * raise, then loop valve off. Both paths end by zeroing the proportional valve and stopping the
 * timer, and Finish shuts the valves and may take a heated sample out of the oven.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Logging;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Utils;
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Brivabex.Infrastructure.Directories;
using Belrador.IMS.Enums;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S09_SampleTrap : CtdStepBase
    {
        /// <summary>
        /// These three stopwatches time the consecutive 6 second phases of the 1 to 5 volume path:
        /// flushing, equilibrating and raising the gripper. Each is started on its first use and
        /// read on later ticks.
        /// </summary>
        Stopwatch myStopWatch = new Stopwatch();
        Stopwatch myStopWatch_2 = new Stopwatch();
        Stopwatch myStopWatch_3 = new Stopwatch();
        #region Private Variables

        #region Enums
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
        #endregion

        CurrentOperation _CurrentOperation;
        /// <summary>
        /// _DT marks when stabilizing began. It is nullable so the Stablizing stage can stamp it
        /// itself if it is reached without a timestamp.
        /// </summary>
        DateTime? _DT;
        /// <summary>
        /// _EvacCount counts completed pulse re-evacuations. Pressure compensation is tried only
        /// while it is zero, and it is compared with the method's attempt limit.
        /// </summary>
        int _EvacCount;
        /// <summary>
        /// _SampleTimeOut is in minutes and is compared with Elapsed.TotalMinutes in Tick.
        /// _CheckForTimeOut is cleared once a timeout has been handled as a warning, so that path
        /// fires only once.
        /// </summary>
        double _SampleTimeOut;
        bool _CheckForTimeOut = true;
        byte _StartingPVDac;
        double _TargetFlowRate;
        double _TargetVolume;
        /// <summary>
        /// _tv and _lv are chosen in Start from the sample volume and are reapplied on every Tick.
        /// </summary>
        TrapValvePositions _tv; 
        LoopValvePositions _lv;
        /// <summary>
        /// This flag makes IsPositionValid run only on the first Tick that gets the valves set.
        /// </summary>
        bool _IsPositionValidChecked;

        #endregion

        #region Constructors
        public S09_SampleTrap(Models.Core.Base.CoreBase core, Modules.Ctd.Process.Parameters.CtdParameters parameters)
            : base(core, parameters, "9")
        {
            // The base step timeout is disabled; Tick enforces its own sample timeout instead.
            IsTimeOutEnabled = false;

            // Each pulse evac attempt adds 5 minutes to both limits. With 3 attempts,
            // TimeOutMinutes is 75 and _SampleTimeOut is 35.
            if (Method.PulseEvacType == PulseEvacMode.Off)
            {
                TimeOutMinutes = 60;
                _SampleTimeOut = 20;
            }
            else
            {
                TimeOutMinutes = Method.PulseEvacAttempts * 5 + 60;
                _SampleTimeOut = Method.PulseEvacAttempts * 5 + 20;
            }

        }
        #endregion

        #region Step Methods

        protected override bool Finish()
        {
            // End-of-step data is recorded before the valves are shut. The focuser bake-out valve
            // is left on when bake-out is enabled.
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.TurnOffAllValvesExceptFocuserBakeOut();
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            if (GetIs7650Sample())
            {
                // For a heated sample from the 7650 sampler, the robot removes it from the oven.
                // IsSampleInOven is cleared only when RemoveFromOven returns true.
                if (Method.IsSampleHeated)
                {
                    SetStatus("Removing Sample from Oven");
                    try
                    {
                        if (Instrument.Instrument7650.RobotCommands.RemoveFromOven(SequenceItem.PositionName)) Parameters.IsSampleInOven = false;
                    }
                    catch (Exception ex)
                    {
                        // A failure while removing the sample is logged and raised as an error.
                        // base.Finish still runs, but Finish reports false.
                        DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                        SetError(ex.Message, true);
                        base.Finish();
                        return false;
                    }
                }
            }
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // Any flow is ended first so its data is recorded and the controller cleared, then the
            // step finishes. The error reports the final system and reservoir pressures to two
            // decimals, along with the three valve voltages.
            base.OnTimeOut();
            FlowEnding();
            Finish();

            string volts = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
            SetError(string.Format("Sample Timed Out. End Sys: {0}. End Res:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), volts), true);
        }

        protected override bool Start()
        {
            // Volumes of 5 or more trap through M1M2 with the loop inline, and volumes from 1 up
            // to 5 leave trap and loop off. A volume of 0 skips positioning entirely.
            if (SequenceItem.SampleVolume >= 5)
            {
                _tv = TrapValvePositions.M1M2;
                _lv = LoopValvePositions.Inline;
            }
            else if (SequenceItem.SampleVolume >= 1)
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }
            else if (SequenceItem.SampleVolume == 0)
                return base.Start();

            _TargetVolume = SequenceItem.SampleVolume;

            // base.Start runs whether or not GotoSamplePosition succeeds, but when positioning
            // fails the step returns that false result.
            bool set = GotoSamplePosition(Method.IsSampleHeated);
            if (set)
                return base.Start();
            else
            {
                base.Start();
                return set;
            }
        }
        #endregion
        protected override void Tick()
        {
            // The cryo valve is reasserted on every call. Most stages return early, so the next
            // stage runs on a later call.
            Valves.MasterCryoValve = true;

            // A zero volume or an earlier sample error ends the step at once.
            if ((SequenceItem.SampleVolume == 0) || (Parameters.IsSampleErrored))
            {
                StopTimer();
                return;
            }

           // If the stream, trap and loop valves are not yet in place, the tick ends and they are
           // tried again on the next one.
           if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), _tv, _lv)) return;
  

            if(!_IsPositionValidChecked)
            {
                // The flag is set before the check. When IsPositionValid fails, this tick ends,
                // but later ticks carry on without checking again.
                _IsPositionValidChecked = true;
                if (!IsPositionValid(Method.IsSampleHeated)) return;
            }
          

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 2, 2);
            
            if (SequenceItem.SampleVolume >= 5)
            {
                if ((_CheckForTimeOut) && (Elapsed.TotalMinutes > _SampleTimeOut)) //if time out and over sample volume % then continue and warn otherwise throw error
                {
                    // At least half the volume setpoint flowed (for example 62 of 100 gives 0.62)
                    // counts as enough: the code warns and moves Flowing to FlowEnding. Otherwise,
                    // with continue-on-error enabled, an in-range sample also continues with a
                    // warning, while an out-of-range one marks the sample errored, which ends the
                    // step on the next tick. Without continue-on-error, the step is flagged as
                    // timed out.
                    if ((FlowController.TotalVolume / FlowController.VolumeSetpoint) >= 0.5)
                    {
                        SetError("Sample Volume Timed Out. Continuing on", false);

                        if (_CurrentOperation == CurrentOperation.Flowing) _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else if ((Configuration.IsContinueOnErrorEnabled) && (GetIsSampleWithinRange()))
                    {
                        string volts = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
                        SetError(string.Format("C.O.E. Sampling Timed Out. Continuing on", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), volts), false);

                        if (_CurrentOperation == CurrentOperation.Flowing) _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else
                    {
                        if ((Configuration.IsContinueOnErrorEnabled) && (!GetIsSampleWithinRange()))
                        {
                            string volts = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
                            SetError(string.Format("C.O.E. Sampling Timed Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), volts), false);

                            Parameters.IsSampleErrored = true;

                            return;
                        }
                        else
                        {
                            string volts = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
                            SetError(string.Format("Sampling Time Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), volts), true);

                            IsTimedOut = true;

                            return;
                        }
                    }
                }

                // Reservoir pressure is fed to the flow controller on every tick of the
                // large-volume path, whatever the stage.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // Evacuation is skipped when the reservoir is already low enough for the
                        // volume. Otherwise the stage waits while IsEvacuatingReservoir reports
                        // true, then closes the evac valve and stamps the start of stabilizing.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir()) return;

                        Valves.EvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Stablizing:
                        if (!_DT.HasValue) _DT = DateTime.Now;
                        // Six seconds of settling follow each evacuation, whether first or
                        // re-evac, before flow starts.
                        if (DateTime.Now.Subtract(_DT.Value).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }
                        _CurrentOperation = CurrentOperation.FlowStarting;
                        return;

                    case CurrentOperation.FlowStarting:
                        // Small volumes use a fixed rate of 20. A target of 30 gives 20, which is
                        // below 40 and so takes the low-flow starting DAC; a target of 100 with a
                        // method rate of 50 takes the high-flow DAC.
                        if (_TargetVolume < 40)
                            _TargetFlowRate = 20;
                        else
                            _TargetFlowRate = Method.SampleTrappingFlowRate;

                        if (_TargetFlowRate < 40)
                            _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else
                            _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        double PresCompVol = 0;
                        // Pressure compensation is tried only before any re-evac. When the
                        // compensated volume already meets the target, the controller is loaded
                        // with SetData without starting flow, and the stage jumps to FlowEnding.
                        if ((Method.IsPresCompCalcEnabled) && (_EvacCount == 0))
                        {
                            PresCompVol = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.SamplePreflushPressure, Method.InstrumentVolume);
                            if (PresCompVol >= _TargetVolume)
                            {
                                FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, PresCompVol, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                                _CurrentOperation = CurrentOperation.FlowEnding;
                                return;
                            }
                        }

                        if (Method.PulseEvacType.IsEnabled() && (FlowController.ExtendedVolume > 0) && ((FlowController.FinalDAC - 20) > _StartingPVDac)) //Allows for a smoother and faster ramp-up
                        {
                            // After a pulse cycle, the ramp starts 20 counts below the
                            // controller's last final DAC when that is higher. For example, a
                            // final DAC of 120 with a start of 80 starts at 100.
                            _StartingPVDac = Bytes.LimitToByte(FlowController.FinalDAC - 20);
                        }

                        StartFlow();
                        SetStatus("Flow starting");
                        FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, PresCompVol, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                        _CurrentOperation = CurrentOperation.Flowing;
                        return;

                    case CurrentOperation.Flowing:
                        // With pulse evac, progress is judged on TotalVolume, and mode 1 or mode 2
                        // criteria stop flow and move to ReEvac; otherwise the valve DAC is
                        // updated from the controller. Without pulse evac, the controller's Volume
                        // is compared with the target. Reaching the target moves to FlowEnding.
                        if ((Method.PulseEvacType.IsEnabled()) & (FlowController.TotalVolume < _TargetVolume))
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
                            SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                        }
                        else if ((!Method.PulseEvacType.IsEnabled()) && (FlowController.Volume < _TargetVolume))
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            if (Method.IsPresCompCalcEnabled)
                                SetStatus(string.Format("Sample Flowing {0}, I: {1} P: {2}", FlowController.VolumeStatus, FlowController.InitialSystemPressure.ToString("N2"), Parameters.SamplePreflushPressure.ToString("N2")));
                            else
                                SetStatus(string.Format("Sample Flowing {0}", FlowController.VolumeStatus));
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        return;

                    case CurrentOperation.FlowEnding:
                        SetStatus("Finished Flowing");
                        // FlowEnding stops flow, records sample flow data, clears the controller
                        // and zeroes the valve. On the next tick, Finishing falls to the default
                        // case and leaves the switch.
                        FlowEnding();

                        _CurrentOperation = CurrentOperation.Finishing;
                        return;

                    case CurrentOperation.ReEvac:
                        StopFlow();
                        if (IsEvacuatingReservoir()) return;

                        Valves.EvacReservoir = false;
                        _DT = DateTime.Now;
                        // Each completed evacuation counts one attempt. With 2 allowed attempts,
                        // counts 1 and 2 return to Stablizing and a third evacuation ends the
                        // flow; mode 2 stops asking for re-evac once the count reaches the limit.
                        _EvacCount++;

                        if (_EvacCount > Method.PulseEvacAttempts)
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                            return;
                        }

                        _CurrentOperation = CurrentOperation.Stablizing;

                        return;

                    default:
                        break;
                }
            }
            else if (SequenceItem.SampleVolume >= 1.0)
            {
                // Before the flush stopwatch starts, the loop valve is moved to Flush if needed,
                // with one move per tick.
                if(!myStopWatch.IsRunning)
                { 
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush)
                    {//Flush is correct for 1.0 cc as per the CTD ATP → Pg 30. of 31 "Sample Method: Belrador Cooling 1-cc Blank low/high" → ltem(8)
                     //All other samples types state the step needs changing to '2=Inline'
                    }
                    else
                    {
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush);
                        Thread.Sleep(2000);//Required allow mechanical linkage to reach final potion before requsting a new one

                        return;
                    }
                }
                if (!myStopWatch.IsRunning)
                    myStopWatch.Start();
                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {//Purge Headspace at current PSIA

                    // The reservoir isolation valve stays open through the 6 second flush and is
                    // closed on every later tick.
                    Valves.ResIsoValve = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);

                    return;//Need to return after every step → So Don't remove the "Return" Statements ↓↑                                
                }
                else
                {
                        Valves.ResIsoValve = false;
                    if (!myStopWatch_2.IsRunning)
                        myStopWatch_2.Start();
                        if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                        {
                            SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);
                            return;
                        }

                        // Only inlet one on a 7650 sampler raises the gripper, and RaiseGripper is
                        // sent on each tick of its 6 second wait.
                        if (SequenceItem.Inlet == InletPositionTypes.One && SequenceItem.InletType == InletTypes.E7650)
                        {
                            Instrument.Instrument7650.RobotCommands.RaiseGripper();
                            if(!myStopWatch_3.IsRunning)
                                myStopWatch_3.Start();
                            if (myStopWatch_3.Elapsed.TotalSeconds < 6)
                            {
                                SetStatusBySeconds("Raising Gripper", myStopWatch_3.Elapsed.TotalSeconds, 6);
                                return;
                            }
                        }

                    // The loop valve must read Off before the fixed-volume data is recorded.
                    // Otherwise it is commanded Off and checked again on the next tick.
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                    {//Normal
                    }
                    else
                    {
                        SetStatus("Setting Loop Valve to Off");
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                        Thread.Sleep(2000);//Required allow mechanical linkage to reach final potion before requsting a new one

                        return;
                    }
                        Record1ccFlowRateData();               
                }
            }
            // This point is reached in three cases: when the large-volume switch leaves through
            // Finishing, after the small-volume sequence records its data, or when the volume is
            // between 0 and 1 and neither branch applies.
            Valves.ProportionalValveDAC = 0;
            StopTimer();
        }
        /// <summary>
        /// Shared by the FlowEnding stage and OnTimeOut. Flow is stopped before the sample flow
        /// data is recorded, and the controller is cleared only after recording.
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
        /// The small-volume path does not meter flow. So after the normal record, flow rate and
        /// setpoint are zeroed and both volume fields are set to the sample volume rounded to two
        /// places, e.g. 1.004 becomes 1.0.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.Sample);
            //Manully insert volume stats
            QAQCModel.Flow.FlowRate = 0;
            QAQCModel.Flow.FlowRateSetpoint = 0;
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.SampleVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.SampleVolume, 2);
        }

        /// <summary>
        /// Evacuation is skipped only when the target is at most 250 and the reservoir reads at
        /// most 3. A target of 100 at 2.5 skips it; a target of 300 always evacuates.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if ((_TargetVolume <= 250) && (PressureSensors.Reservoir.Value <= 3))
            {
                return false;
            }
            return true;
        }

        private bool IsPulseEvac1Criteria()
        {
            // True when the reservoir reaches the cutoff, or when system and reservoir pressures
            // are within the set difference. For example, system 14.7 and reservoir 14.2 differ by
            // 0.5, which meets a difference of 1.
            if ((PressureSensors.Reservoir.Value >= Method.PulseEvacReservoirCutOff) | (Math.Abs(PressureSensors.System.Value - PressureSensors.Reservoir.Value) <= Method.PulseEvacReservoirDiff)) { return true; }
            return false;
        }

        private bool IsPulseEvac2Criteria()
        {
            // True once the controller's Volume passes the cutoff while attempts remain. The
            // attempt check keeps mode 2 from requesting more re-evacs than allowed.
            if (FlowController.Volume > Method.PulseEvacVolumeCutOff && _EvacCount < Method.PulseEvacAttempts) { return true; }

            return false;
        }

        private bool GetIsSampleWithinRange()
        {
            // Gives the percentage of the requested volume actually flowed, rounded to whole
            // percent. For example, 37.4 of 50 gives 0.748, rounded to 0.75, so 75, which fails a
            // minimum of 80.
            double vol = Math.Round((FlowController.TotalVolume / SequenceItem.SampleVolume), 2) * 100;
            if (vol < Configuration.AcceptableMinSampleVolumePercentage) return false;
            return true;
        }
    }
}
