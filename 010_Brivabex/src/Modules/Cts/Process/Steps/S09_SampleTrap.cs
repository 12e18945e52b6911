/*
 * Traps the sample, choosing between a metered 5.0x flow and a 1.0x loop fill by
 * SequenceItem.SampleVolume. Start picks the trap and loop valve positions and moves to the sample
 * position. Each Tick sets the valves, checks the position once and drives the heaters. It then
 * either advances _CurrentOperation through evacuation, settling, flow start, flow and shutdown,
 * with optional pulse re-evacuation cycles, or flushes the loop, equilibrates and records fixed
 * volumes. The 60-minute limit is checked inside Tick with continue-on-error outcomes, and Finish
 * also takes heated 7650 samples out of the oven.
 */
using System;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S09_SampleTrap : CtsStepBase
    {
        #region Constructor

        public S09_SampleTrap(CoreBase core, CtsParameters parameters)
            : base(core, parameters, "9")
        {
            UniqueId = "9";
            GroupId = "9";
            // The 60-minute limit is applied by Tick's own check, guarded by _CheckForTimeOut.
            IsTimeOutEnabled = false;
            _SampleTimeOut = 60;

        }

        #endregion Constructor

        #region Private Fields

        /// <summary>
        /// Starts at Nothing, so the first 5.0x tick begins with the reservoir evacuation check.
        /// </summary>
        private CurrentOperation _CurrentOperation;

        private DateTime _DT;

        /// <summary>
        /// Counts completed pulse re-evacuations; pressure compensation applies only while it is 0,
        /// and the cycle ends once it exceeds PulseEvacAttempts.
        /// </summary>
        private int _EvacCount;

        private int _SampleTimeOut;

        private byte _StartingPVDac;

        private double _TargetFlowRate;

        private double _TargetVolume;

        /// <summary>
        /// Chosen in Start and applied on every Tick together with the stream select position.
        /// </summary>
        Brivabex.Infrastructure.Enums.TrapValvePositions _tv;
        Brivabex.Infrastructure.Enums.LoopValvePositions _lv;

        /// <summary>
        /// Makes IsPositionValid run on the first positioned tick only.
        /// </summary>
        bool _IsPositionValidChecked;

        System.Diagnostics.Stopwatch myStopWatch = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch myStopWatch_2 = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Times the one-second gripper raise on the 1.0x path.
        /// </summary>
        System.Diagnostics.Stopwatch myStopWatch_3 = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Cleared after a continued timeout, so the 60-minute check and its message run once
        /// instead of on every later tick.
        /// </summary>
        private bool _CheckForTimeOut = true;

        #endregion Private Fields

        #region Protected and Public Methods

        /// <summary>
        /// For a heated 7650 sample, oven removal runs after the valves are off. IsSampleInOven
        /// clears only when RemoveFromOven returns true, and an exception sets a fatal error and
        /// returns false without calling the base Finish.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            if(GetIs7650Sample())
            {
                if(Method.IsSampleHeated)
                {
                    SetStatus("Removing Sample from Oven");
                    try
                    {
                        if(Instrument.Instrument7650.RobotCommands.RemoveFromOven(SequenceItem.PositionName))
                            Parameters.IsSampleInOven = false;
                    }
                    catch(Exception e)
                    {
                        SetError(e.Message, true);
                        return (false);
                    }
                }
            }

            return (base.Finish());
        }

        /// <summary>
        /// Ends and records the flow and finishes the step first, so the reported pressures and
        /// voltages are read after the valves are turned off.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            FlowEnding();
            Finish();

            string endVoltage = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

            SetError(string.Format("Sample Timed Out. End Sys: {0}. End Res:{1}. {2}",
                PressureSensors.System.Value.ToString("N2"),
                PressureSensors.Reservoir.Value.ToString("N2"),
                endVoltage), true);
        }

        protected override bool Start()
        {
            // Volumes of 5 and up use the M2M3 trap with the loop inline; 1 up to 5 keep both off;
            // zero starts the base without moving to the sample position.
            if (SequenceItem.SampleVolume >= 5) //5.0x method
            {
                _tv = TrapValvePositions.M2M3;
                _lv = LoopValvePositions.Inline;
            }
            else if (SequenceItem.SampleVolume >= 1) //1.0x method
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }
            else if (SequenceItem.SampleVolume == 0)
                return base.Start(); 

            _TargetVolume = SequenceItem.SampleVolume;

            bool success = GotoSamplePosition(Method.IsSampleHeated);
            if (success)
                return (base.Start());

            return (success);
        }

        protected override void Tick()        
        {
            // Until the stream select position and the valves chosen in Start are reached, each
            // tick returns here.
            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), _tv, _lv))
                return;

            // The flag is set first, so an invalid position returns only on this tick.
            if (!_IsPositionValidChecked)
            {
                _IsPositionValidChecked = true;

                if (!IsPositionValid(Method.IsSampleHeated))
                    return;
            }

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);

            if (SequenceItem.SampleVolume >= 5) //5.0x method
            {
                #region Start 5.0x Method

                // After 60 minutes there are four outcomes. The flow continues if TotalVolume is
                // at least half of VolumeSetpoint. With continue-on-error, an in-range sample
                // continues and an out-of-range sample is marked errored. Otherwise the error is
                // fatal. Only a Flowing phase is turned into FlowEnding; other phases keep
                // running.
                if (_CheckForTimeOut && Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    // For example, 130 of a 250 setpoint gives 0.52 and continues.
                    if (FlowController.TotalVolume / FlowController.VolumeSetpoint >= 0.50)
                    {
                        SetError("Sample Volume Timed Out. Continuing on", false);

                        if (_CurrentOperation == CurrentOperation.Flowing)
                            _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else if (Configuration.IsContinueOnErrorEnabled && GetIsSampleWithinRange())
                    {
                        string endVoltage = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

                        SetError(string.Format("C.O.E. Sampling Timed Out. Continuing on",
                            PressureSensors.System.Value.ToString("N2"),
                            PressureSensors.Reservoir.Value.ToString("N2"),
                            endVoltage), false);

                        if (_CurrentOperation == CurrentOperation.Flowing)
                            _CurrentOperation = CurrentOperation.FlowEnding;

                        _CheckForTimeOut = false;
                    }
                    else
                    {
                        // With continue-on-error enabled but too little volume trapped, the sample
                        // is marked as errored. Any active flow then ends and timeout checks stop.
                        if (Configuration.IsContinueOnErrorEnabled && !GetIsSampleWithinRange())
                        {
                            string endVoltage = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

                            SetError(string.Format("C.O.E. Sampling Timed Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                                   PressureSensors.System.Value.ToString("N2"),
                                                   PressureSensors.Reservoir.Value.ToString("N2"),
                                                   endVoltage), false);
                            Parameters.IsSampleErrored = true;

                            if (_CurrentOperation == CurrentOperation.Flowing)
                                _CurrentOperation = CurrentOperation.FlowEnding;

                            _CheckForTimeOut = false;
                            return;
                        }

                        string endVoltage2 = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

                        // Reached only with continue-on-error disabled; IsTimedOut is set and
                        // _CheckForTimeOut stays true.
                        SetError(string.Format("Sampling Time Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                               PressureSensors.System.Value.ToString("N2"),
                                               PressureSensors.Reservoir.Value.ToString("N2"),
                                               endVoltage2), true);

                        IsTimedOut = true;

                        return;
                    }
                }

                // Fed a reservoir reading on every 5.0x tick, including during re-evacuation.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // Evacuation is skipped only for targets up to 250 with the reservoir at
                        // or below 3; otherwise the tick returns while evacuation is still
                        // running.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir())
                                return;

                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;

                        return;

                    case CurrentOperation.Stablizing:
                        // Six seconds from the clock set in Nothing or ReEvac, so each pulse cycle
                        // settles again before flowing.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }

                        _CurrentOperation = CurrentOperation.FlowStarting;

                        return;

                    case CurrentOperation.FlowStarting:
                        {
                            // The rate is clamped to 10..30: 45 becomes 30, and 5 becomes 10.
                            _TargetFlowRate = Method.SampleTrappingFlowRate;

                            if (_TargetFlowRate > 30)
                                _TargetFlowRate = 30;
                            else if (_TargetFlowRate < 10)
                                _TargetFlowRate = 10;

                            if (_TargetFlowRate < 40)
                                _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                            else
                                _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                            // This local starts at 0 on every FlowStarting, so only the first
                            // flow, before any re-evacuation, can carry a compensation offset.
                            double totalVolumeOffset = 0;
                            if (Method.IsPresCompCalcEnabled && _EvacCount == 0)
                            {
                                totalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value,
                                                               Parameters.SamplePreflushPressure,
                                                               Method.InstrumentVolume);

                                // When the offset alone reaches the target, for example 260
                                // against 250, no flow starts: SetData stores the figures and the
                                // next tick runs FlowEnding.
                                if (totalVolumeOffset >= _TargetVolume)
                                {
                                    FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac,
                                                           totalVolumeOffset,
                                                           PressureSensors.Reservoir.Value,
                                                           PressureSensors.System.Value);

                                    _CurrentOperation = CurrentOperation.FlowEnding;

                                    return;
                                }
                            }

                            // After a pulse cycle, the start DAC is raised to 20 below the
                            // previous run's final DAC when that is higher: FinalDAC 120 with a
                            // starting DAC of 80 gives 100.
                            if (IsPulseVac() && FlowController.ExtendedVolume > 0 &&
                                FlowController.FinalDAC - 20 > _StartingPVDac) //increase the starting dac
                            {
                                _StartingPVDac = Bytes.LimitToByte(FlowController.FinalDAC - 20);
                            }

                            StartFlow();
                            SetStatus("Flow starting");

                            // Start the system flow for the sample.
                            FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, totalVolumeOffset, PressureSensors.Reservoir.Value,
                                                        PressureSensors.System.Value,
                                                        10);
                            _CurrentOperation = CurrentOperation.Flowing;
                        }
                        return;

                    case CurrentOperation.Flowing:
                        // Pulse mode compares TotalVolume and non-pulse mode compares Volume;
                        // reaching the target in either mode falls through to FlowEnding.
                        if (IsPulseVac() && (FlowController.TotalVolume < _TargetVolume))
                        {
                            if (Method.PulseEvacType.IsMode1())
                            {
                                if (IsPulseEvac1Criteria())
                                {
                                    // Only the controller is stopped here; FlowEnding's record and
                                    // clear are not run before re-evacuation.
                                    FlowController.StopFlowing();
                                    _CurrentOperation = CurrentOperation.ReEvac;

                                    return;
                                }
                            }
                            else if (Method.PulseEvacType.IsMode2())
                            {
                                // Mode 2 stops the flow once Volume passes the cutoff while fewer
                                // than PulseEvacAttempts evacuations have run.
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
                        else if (!IsPulseVac() && (FlowController.Volume < _TargetVolume))
                        {

                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus("Sample Flowing");
                        }
                        else
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        return;

                    case CurrentOperation.FlowEnding:
                        SetStatus("Finished Flowing");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;

                    case CurrentOperation.ReEvac:
                        // StopFlow and the evacuation check repeat on each tick until evacuation
                        // finishes; then the reservoir valve closes, the settle clock restarts and
                        // the count goes up.
                        StopFlow();
                        if (IsEvacuatingReservoir())
                            return;

                        Valves.EvacReservoir = false;
                        _DT = DateTime.Now;
                        _EvacCount++;

                        // For example, with 3 attempts, the fourth completed evacuation moves to
                        // FlowEnding instead of flowing again.
                        if (_EvacCount > Method.PulseEvacAttempts)
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        else
                            _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Finishing:
                        // Leaves the switch, so the end of Tick zeroes the DAC and stops the
                        // timer.
                        break;
                }

                #endregion Start 5.0x Method
            }
            else if (SequenceItem.SampleVolume >= 1) //1.0x Method
            {

                #region Start 1.0x Method

                if(!myStopWatch.IsRunning)
                {
                    // The loop valve is moved to Flush with a two-second sleep and a return; the
                    // flush timer starts only on a tick that reads Flush.
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush)
                    { }
                    else 
                    { 
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush); 
                        System.Threading.Thread.Sleep(2000); 
                        return; 
                    }
                }

                if(!myStopWatch.IsRunning)
                    myStopWatch.Start();
    

                // The flush lasts SampleLoopFlushDuration seconds, taken from the method.
                if (myStopWatch.Elapsed.TotalSeconds < Method.SampleLoopFlushDuration)
                {
                    Valves.CtsLoopFlush = true;                
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, Method.SampleLoopFlushDuration);
                    return;
                }

                Valves.CtsLoopFlush = false;

                if(!myStopWatch_2.IsRunning)
                    myStopWatch_2.Start();

                if(myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, (6));
                    return;
                }

                // For inlet position One on a 7650 inlet, RaiseGripper is issued on each tick that
                // reaches here, and a third watch waits one second before the loop valve moves.
                if (SequenceItem.Inlet == InletPositionTypes.One && SequenceItem.InletType == InletTypes.E7650)
                {
                    Instrument.Instrument7650.RobotCommands.RaiseGripper();

                    if (!myStopWatch_3.IsRunning)
                        myStopWatch_3.Start();

                    if (myStopWatch_3.Elapsed.TotalSeconds < 1)
                    {
                        SetStatusBySeconds("Raising Gripper", myStopWatch_3.Elapsed.TotalSeconds, (1));
                        return;
                    }
                }

                // Moved with a two-second sleep and a return, so the record below runs only once
                // the valve reads Off.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                { }
                else
                {
                    SetStatus("Setting Loop Valve to Off");
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }

                Record1ccFlowRateData();

                #endregion Start 1.0x Method

            }

            // Reached from Finishing, from the completed 1.0x path and from volumes that match
            // neither branch.
            Valves.ProportionalValveDAC = 0;
            StopTimer();
        }

        /// <summary>
        /// Overwrites the rates written by RecordFlowRateData with 0 and reports SampleVolume,
        /// rounded to two places, as both volume and setpoint.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.Sample);
            QAQCModel.Flow.FlowRate = Math.Round(0.0, 2);
            QAQCModel.Flow.FlowRateSetpoint = Math.Round(0.0, 2);
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.SampleVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.SampleVolume, 2);
        }

        /// <summary>
        /// Stops the controller, records Sample flow data, clears the controller, zeroes the
        /// proportional valve and stops the flow, in that order.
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
        /// Target 100 with reservoir 2 skips evacuation; reservoir 5, or target 300 at any
        /// pressure, returns true.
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
        /// True when the reservoir reaches the cutoff or the pressures are close: system 14.7 and
        /// reservoir 14.2 with a diff of 0.6 differ by 0.5, which gives true.
        /// </summary>
        private bool IsPulseEvac1Criteria()
        {
            if (PressureSensors.Reservoir.Value >= Method.PulseEvacReservoirCutOff || Math.Abs(PressureSensors.System.Value - PressureSensors.Reservoir.Value) <= Method.PulseEvacReservoirDiff)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With 3 attempts, this can trigger after evacuation counts 0, 1 and 2, but not once the
        /// count reaches 3.
        /// </summary>
        private bool IsPulseEvac2Criteria()
        {
            if (FlowController.Volume > Method.PulseEvacVolumeCutOff && _EvacCount < Method.PulseEvacAttempts)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pulse handling is on whenever the method's PulseEvacType reports enabled.
        /// </summary>
        private bool IsPulseVac()
        {
            if (Method.PulseEvacType.IsEnabled())
                return true;

            return false;
        }

        /// <summary>
        /// Percentage of the requested volume, rounded before scaling: 37.4 of 50 gives 0.748,
        /// which rounds to 0.75 and becomes 75, below a minimum of 80.
        /// </summary>
        private bool GetIsSampleWithinRange()
        {
            double volPercentage = Math.Round(FlowController.TotalVolume/SequenceItem.SampleVolume, 2)*100;

            if (volPercentage < Configuration.AcceptableMinSampleVolumePercentage)
                return false;

            return true;
        }

        #endregion

        #region Nested type: CurrentOperation

        /// <summary>
        /// ReEvac is entered only from Flowing in pulse mode and leads back to Stablizing or on to
        /// FlowEnding.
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

        #endregion Nested type: CurrentOperation
    }
}
