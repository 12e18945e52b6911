/*
 * Runs the calibration-standard trapping step as a state machine: Tick is called repeatedly until
 * StopTimer ends the step. Start uses the sequence item's CalStdVolume to pick the trap and loop
 * valve positions. In Tick, volumes of 5 or more go through the flow controller: an optional
 * reservoir evacuation, a 6-second settle, flow start, metering to the target volume, then flow
 * stop. Volumes from 1 up to 5 instead step the rotary valves through flush, equilibrate and
 * isolate phases, timed by two stopwatches. FlowEnding is shared by both timeout paths and the
 * normal flow path.
 */
using System;
using System.Threading;
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Ctd.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S07_CalStdTrap : CtdStepBase
    {
        #region Enums

        /// <summary>
        /// Phases of the flow-controller path; the switch in Tick moves through them at most one
        /// phase per call.
        /// </summary>
        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing
        };

        #endregion

        #region Fields

        /// <summary>
        /// Starts at Nothing, the enum's default, so the first flow-path Tick begins with the
        /// evacuation check.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Set when stabilizing begins and compared against a 6-second settle time.
        /// </summary>
        private DateTime? _DT;
        /// <summary>
        /// Minutes the flow path may run, measured by Elapsed.TotalMinutes, before Tick handles it
        /// as a timeout.
        /// </summary>
        private double _SampleTimeOut = 20;

        /// <summary>
        /// Chosen by GetFlowRateParameters from the low-flow or high-flow starting value in the
        /// configuration.
        /// </summary>
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Filled from SVC.GetSVC only when pressure compensation is enabled; otherwise it stays 0
        /// when passed to the flow controller.
        /// </summary>
        private double _TotalVolumeOffset;
        /// <summary>
        /// Chosen in Start and reapplied on every Tick; left at their defaults when CalStdVolume is
        /// below 1.
        /// </summary>
        private TrapValvePositions _tv;
        private LoopValvePositions _lv;

        #endregion

        #region Constructors

        public S07_CalStdTrap(CoreBase core, CtdParameters parameters)
            : base(core, parameters, "7")
        {
            _SampleTimeOut = 20;
        }

        #endregion

        #region Overridden Functions

        /// <summary>
        /// End-of-step data is recorded before the valves are shut; the focuser bake-out valve
        /// stays on when the method enables bake-out.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.TurnOffAllValvesExceptFocuserBakeOut();
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // Stops and records any flow, finishes the step, then reports final system and
            // reservoir pressures to two decimals plus the three valve voltage readings.
            base.OnTimeOut();
            FlowEnding();
            Finish();
            var vc = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
            SetError(string.Format("Cal. Std. Timed Out. End Sys: {0}. End Res:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), vc), true);
        }

        protected override bool Start()
        {
            _TargetVolume = SequenceItem.CalStdVolume;
            // At 5 or more, the traps (M1M2) and the inline loop are opened for metered flow; from
            // 1 to below 5 both stay Off because the loop path drives the rotary valves itself.
            if (SequenceItem.CalStdVolume >= 5)
            {
                _tv = TrapValvePositions.M1M2;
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
            // Set on every Tick before the zero check, so the cryo valve is on even when nothing
            // is trapped.
            Valves.MasterCryoValve = true;

            if (SequenceItem.CalStdVolume == 0)
            {
                StopTimer();
                return;
            }

            // Reapplies stream position M1S2L1 and the stored trap and loop positions on each
            // Tick; nothing else happens until that succeeds.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1S2L1, _tv, _lv)) return;
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 2, 2);

            if (SequenceItem.CalStdVolume >= 5)
            {
                // After the time limit, the outcome depends on the fraction delivered: 60 of 100
                // mL (0.6) stops flow, logs a non-fatal error and moves to Finishing, while 40 of
                // 100 (0.4) raises an error and sets IsTimedOut.
                if (Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    if (FlowController.Volume / FlowController.VolumeSetpoint >= 0.5)
                    {
                        SetError("Cal.Std. Timed Out. Continuing on", false);
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        StopTimer();
                        return;
                    }
                    else
                    {
                        var vc = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
                        SetError(string.Format("Cal. Std. Time Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}", PressureSensors.System.Value.ToString(), PressureSensors.Reservoir.Value.ToString(), vc), true);
                        IsTimedOut = true;
                        return;
                    }
                }
                // Reservoir pressure is sampled on every Tick of the flow path, in every phase.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // While IsEvacuatingReservoir(false) returns true, Tick returns and this
                        // case repeats; after that the evac valve is closed and the settle timer
                        // starts.
                        if (IsEvacuatingReservoirNecessary()) if (IsEvacuatingReservoir(false)) return;
                        Valves.EvacReservoir = false;

                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;
                    case CurrentOperation.Stablizing:
                        // Guards against a missing timestamp so the 6-second wait always has a
                        // start point.
                        if (!_DT.HasValue) _DT = DateTime.Now;
                        if (DateTime.Now.Subtract(_DT.Value).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }
                        _CurrentOperation = CurrentOperation.FlowStarting;
                        return;
                    case CurrentOperation.FlowStarting:
                        // Sets the target flow rate and starting DAC before either SetData or
                        // StartFlowing uses them.
                        GetFlowRateParameters(Method.CalStdTrappingFlowRate);
                        if (Method.IsPresCompCalcEnabled)
                        {
                            // With pressure compensation, an offset already covering the target
                            // skips flow entirely. For example, an offset of 120 against a target
                            // of 100 loads SetData and jumps to FlowEnding without calling
                            // StartFlow.
                            _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.CalibrationStandardPreflushPressure, Method.InstrumentVolume);

                            if (_TotalVolumeOffset >= _TargetVolume)
                            {
                                FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                                _CurrentOperation = CurrentOperation.FlowEnding;
                                return;
                            }
                        }
                        // Otherwise flow starts with the current offset (0 without compensation)
                        // and the phase becomes Flowing.
                        StartFlow();
                        SetStatus("Flow starting");
                        FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                        _CurrentOperation = CurrentOperation.Flowing;
                        return;
                    case CurrentOperation.Flowing:
                        // Each Tick below target copies the controller's DAC to the proportional
                        // valve and shows progress; the compensated status also shows initial
                        // system and preflush pressures.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            if (Method.IsPresCompCalcEnabled) SetStatus(string.Format("Cal. Std. Flowing {0}, I: {1} P: {2}", FlowController.VolumeStatus, FlowController.InitialSystemPressure.ToString("N2"), Parameters.CalibrationStandardPreflushPressure.ToString("N2")));
                            else SetStatus(string.Format("Cal. Std. Flowing {0}", FlowController.VolumeStatus));
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        return;
                    // Stops the flow once, then moves to Finishing, which breaks out of the switch
                    // so the next Tick reaches StopTimer.
                    case CurrentOperation.FlowEnding:
                        SetStatus("Cal. Std. Finished Flowing");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;
                    case CurrentOperation.Finishing:
                        break;
                    default:
                        break;
                }
            }
            else if(SequenceItem.CalStdVolume >= 1)
            {
                // Loop path: before timing starts, the loop valve must read Flush; if not, it is
                // commanded, the thread blocks 2 s, and the check repeats next Tick.
                if(!myStopWatch.IsRunning)
                {
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush)
                    {
                    }
                    else
                    {
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush);
                        System.Threading.Thread.Sleep(2000);
                        return;
                    }
                }

                if (!myStopWatch.IsRunning) myStopWatch.Start();

                // Flushes for 6 s with the reservoir isolation valve open, then closes it.
                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {
                    Valves.ResIsoValve = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);
                    return;
                }

                Valves.ResIsoValve = false;

                // The stream valve is moved to M1S2L2 with the same set, sleep and retry pattern.
                if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.M1S2L2)
                {

                }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.M1S2L2);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }

                if (!myStopWatch_2.IsRunning) myStopWatch_2.Start();

                // A second stopwatch gives 6 s of equilibration after the stream valve is in
                // place.
                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);
                    return;
                }

                // Finally the loop valve is set Off; once it reads Off, the data is recorded and
                // the step stops.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                {
                }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }
                Record1ccFlowRateData();
            }
            // Reached from Finishing, after the loop path records its data, or for volumes between
            // 0 and 1, where neither branch applies.
            StopTimer();
        }

        /// <summary>
        /// No call in this class resets these, so they keep running once started for this step
        /// instance.
        /// </summary>
        System.Diagnostics.Stopwatch myStopWatch = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch myStopWatch_2 = new System.Diagnostics.Stopwatch();

        #endregion

        #region Functions

        /// <summary>
        /// Used by both timeout handlers and the FlowEnding phase: it stops the controller and
        /// records flow data before Clear, then zeroes the valve DAC and calls StopFlow.
        /// </summary>
        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.CalibrationStandard);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        /// <summary>
        /// Used for loop-path volumes, which the flow controller does not meter; values round to
        /// two decimals, so 2.347 becomes 2.35.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.CalibrationStandard);
            QAQCModel.Flow.FlowRate = 0;
            QAQCModel.Flow.FlowRateSetpoint = 0;
            // The loop path records the sequence item's CalStdVolume and zeros the flow rates.
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
        }

        private void GetFlowRateParameters(double flowrate)
        {
            // Targets under 40 always use 20 whatever the method rate; for example, target 30
            // gives rate 20 and the low-flow DAC, while target 100 with method rate 50 gives rate
            // 50 and the high-flow DAC.
            if (_TargetVolume < 40) _TargetFlowRate = 20;
            else _TargetFlowRate = flowrate;

            if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
            else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;
        }

        /// <summary>
        /// CAR 683:When trapping < 250 mL volume of Cal Std, do not evacuate to the reservoir, keep volume in reservoir.
        /// Cal Std amount in reservoir is ~ 75 mL, combined with 250 mL of Cal Std (trapping volume) this equals the minimum of 325 mL
        /// specified in AMS-00376
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            // Evacuation is skipped only when both limits hold: a 200 target at reservoir 2.5
            // returns false, while a 300 target returns true whatever the pressure.
            if (_TargetVolume <= 250 && PressureSensors.Reservoir.Value <= 3)
            {
                //No Evac
                return false;
            }
            else return true;
        }

        #endregion
    }
}
