/*
 * Runs the calibration-standard trapping step as a tick-driven sequence chosen by the sequence
 * item's CalStdVolume. At 5 or more, each Tick sets the inline valve path and drives the trap
 * heaters. It then advances _CurrentOperation through reservoir evacuation, a six-second settle, a
 * flow start with an optional pressure-compensated volume offset, metered flow and shutdown. From
 * 1 up to 5 it instead flushes the loop, equilibrates, moves the rotary valves and records fixed
 * volume data, and zero stops at once. FlowEnding is shared by normal completion, the soft timeout
 * and OnTimeOut, and Finish turns off all valves.
 */
using System;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using Belrador.IMS.Enums;

namespace Brivabex.Modules.Cts.Process.Steps
{
    /// <summary>
    /// Step "7" of the CTS process; the id passed to the base is repeated as UniqueId and GroupId.
    /// </summary>
    internal sealed class S07_CalStdTrap : CtsStepBase
    {
        #region Constructor

        public S07_CalStdTrap(CoreBase core, CtsParameters parameters)
            : base(core, parameters, "7")
        {
            UniqueId = "7";
            GroupId = "7";

            // Field initializers run before the constructor body, so this 60 replaces the
            // initializer's 20; Tick compares Elapsed.TotalMinutes with it.
            _SampleTimeOut = 60;
        }

        #endregion Constructor

        #region Private Fields

        /// <summary>
        /// Starts at Nothing, the enum default, so the first 5.0x tick begins with the reservoir
        /// evacuation check.
        /// </summary>
        private CurrentOperation _CurrentOperation;

        /// <summary>
        /// Wall-clock start of the Stablizing phase, set when leaving Nothing.
        /// </summary>
        private DateTime _DT;

        /// <summary>
        /// Initial proportional valve DAC handed to the flow controller, taken from configuration
        /// in FlowStarting.
        /// </summary>
        private byte _StartingPVDac;

        private double _TargetFlowRate;

        private double _TargetVolume;

        /// <summary>
        /// Stays 0 unless IsPresCompCalcEnabled, and is passed to both SetData and StartFlowing.
        /// </summary>
        private double _TotalVolumeOffset;

        private int _SampleTimeOut = 20;

        /// <summary>
        /// Loop-flush timer for the 1.0x path; it is started once and not reset here, so the
        /// 18-second flush runs once per step instance.
        /// </summary>
        System.Diagnostics.Stopwatch myStopWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Times the six-second equilibration that follows the loop flush.
        /// </summary>
        System.Diagnostics.Stopwatch myStopWatch_2 = new System.Diagnostics.Stopwatch();

        #endregion Private Fields

        #region Protected and Public Methods

        /// <summary>
        /// Also called from OnTimeOut, so a timed-out step ends with all valves turned off before
        /// its error text reads the sensors.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        /// <summary>
        /// Ends and records any active flow and finishes the step first, so the pressures and valve
        /// voltages in the error are read after the valves are turned off.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            FlowEnding();
            Finish();

            string endVoltage = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

            SetError(string.Format("Cal. Std. Timed Out. End Sys: {0}. End Res:{1}. {2}",
                PressureSensors.System.Value.ToString("N2"),
                PressureSensors.Reservoir.Value.ToString("N2"),
                endVoltage), true);
        }

        /// <summary>
        /// Captured once; the 5.0x path compares controller volume against it and uses it in the
        /// evacuation decision.
        /// </summary>
        protected override bool Start()
        {
            _TargetVolume = SequenceItem.CalStdVolume;

            return base.Start();
        }

        protected override void Tick()
        {
            // Zero means no calibration standard: the timer stops without touching valves or
            // heaters.
            if (SequenceItem.CalStdVolume == 0)
            {
                StopTimer();
                return;
            }
            else if (SequenceItem.CalStdVolume >= 5)      //5.0x method
            {
                // Until the stream, trap and loop valves report these positions, each tick returns
                // here and nothing else runs.
                if (!SetValvesAndGetSuccess(EightPortValvePositions.M2S5, TrapValvePositions.M2M3, LoopValvePositions.Inline))
                    return;

            }
            else if(SequenceItem.CalStdVolume >= 1)       //1.0x method
            {
                // The 1.0x path starts with trap and loop valves off; the loop is moved to Flush
                // separately further down.
                if (!SetValvesAndGetSuccess(EightPortValvePositions.M2S5, TrapValvePositions.Off, LoopValvePositions.Off))
                    return;
            }

            // Heaters run on every tick once the valves are set, including volumes between 0 and
            // 1, which then fall straight through to StopTimer.
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);

            if (SequenceItem.CalStdVolume >= 5) //5.0x method
            {
                // Soft timeout after 60 minutes: at least half of VolumeSetpoint lets the step
                // continue. For example, 130 of 250 (0.52) ends the flow with a non-fatal message,
                // and the same tick then reaches Finishing and stops the timer. 120 of 250 (0.48)
                // raises a fatal error and sets IsTimedOut.
                if (Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    if (FlowController.Volume / FlowController.VolumeSetpoint >= 0.50)
                    {
                        SetError("Cal. Std. Timed Out. Continuing on", false);
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                    }
                    else
                    {
                        string endVoltage = String.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);

                        SetError(string.Format("Cal. Std. Time Out. Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                               PressureSensors.System.Value.ToString(),
                                               PressureSensors.Reservoir.Value.ToString(),
                                               endVoltage), true);
                        IsTimedOut = true;

                        return;
                    }
                }

                // Fed a reservoir reading on every 5.0x tick, whatever the current operation.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);
                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // Evacuation is skipped only for targets up to 250 with the reservoir at
                        // or below 3; otherwise the tick returns while IsEvacuatingReservoir
                        // reports it is still running.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir())
                                return;

                        // Closes the reservoir evacuation valve whether or not evacuation ran,
                        // then starts the six-second settle clock.
                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;

                        return;

                    case CurrentOperation.Stablizing:
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }

                        _CurrentOperation = CurrentOperation.FlowStarting;

                        return;

                    case CurrentOperation.FlowStarting:
                        {
                            // The rate is clamped to 10..30: a method rate of 45 becomes 30, and 5
                            // becomes 10.
                            _TargetFlowRate = Method.CalStdTrappingFlowRate;

                            if (_TargetFlowRate > 30)
                                _TargetFlowRate = 30;
                            else if (_TargetFlowRate < 10)
                                _TargetFlowRate = 10;

                            if (_TargetFlowRate < 40)
                                _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                            else
                                _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                            if (Method.IsPresCompCalcEnabled)
                            {
                                // The offset comes from SVC.GetSVC using the target, current
                                // system pressure, the stored preflush pressure and the instrument
                                // volume.
                                _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value,
                                                                Parameters.CalibrationStandardPreflushPressure,
                                                                Method.InstrumentVolume);

                                // When the offset alone reaches the target, for example 260
                                // against 250, no flow starts: SetData stores the figures and the
                                // next tick runs FlowEnding.
                                if (_TotalVolumeOffset >= _TargetVolume)
                                {
                                    FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac,
                                                           _TotalVolumeOffset,
                                                           PressureSensors.Reservoir.Value,
                                                           PressureSensors.System.Value);

                                    _CurrentOperation = CurrentOperation.FlowEnding;

                                    return;
                                }
                            }

                            // StartFlow precedes the controller start; the following ticks meter
                            // the valve in Flowing.
                            StartFlow();
                            SetStatus("Flow starting");

                            // Start the system flow for the sample.
                            FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac,
                                                        _TotalVolumeOffset,
                                                        PressureSensors.Reservoir.Value,
                                                        PressureSensors.System.Value,
                                                        10);
                            _CurrentOperation = CurrentOperation.Flowing;
                        }
                        return;

                    case CurrentOperation.Flowing:
                        // Below target, each tick copies the controller's DAC to the proportional
                        // valve; once the target is reached, this tick only switches to FlowEnding
                        // and the shutdown runs on the next tick.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus(string.Format("Cal. Std. Flowing {0}", FlowController.VolumeStatus));
                        }
                        else
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        return;

                    case CurrentOperation.FlowEnding:
                        SetStatus("Cal. Std. Finished Flowing");
                        // Shutdown happens here, and Finishing stops the timer on the following
                        // tick.
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;

                    case CurrentOperation.Finishing:
                        StopTimer();
                        return;
                }
            }
            else if (SequenceItem.CalStdVolume >= 1)
            {
                // Note: Flushing with Flush instead of Inline as per customer request on 2/5/16.

                if (!myStopWatch.IsRunning)
                {
                    // Hack to get flushing working.
                    if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Flush)
                    { }
                    else 
                    { 
                        // The position change is followed by a two-second sleep and a return, so
                        // the next tick re-reads the valve and continues only once it reads Flush.
                        Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Flush); 
                        System.Threading.Thread.Sleep(2000); 
                        return; 
                    }
                }
 
                // Started on the first tick that sees Flush; later ticks skip the position check
                // because the watch is running.
                if(!myStopWatch.IsRunning)
                    myStopWatch.Start();

                // Holds the loop-flush valve open for 18 seconds while showing progress.
                if (myStopWatch.Elapsed.TotalSeconds < 18)
                {
                    Valves.CtsLoopFlush = true;                
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 18);
                    return;
                }

                // Written on every tick after the flush, before the six-second equilibration wait.
                Valves.CtsLoopFlush = false;

                if (!myStopWatch_2.IsRunning)
                    myStopWatch_2.Start();

                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, (6));
                    return;
                }


                // The stream and loop valves are moved one per tick, each with a two-second sleep
                // and a return, so the record below runs only after both read their targets.
                if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.S12)
                { }
                else { Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.S12); System.Threading.Thread.Sleep(2000); return; }


                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                { }
                else
                {
                    SetStatus("Setting Loop Valve to Off");
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    System.Threading.Thread.Sleep(2000);
                    return;
                }

                // No metered flow happens on this path, so the record uses zero rates and the
                // configured volume.
                Record1ccFlowRateData();
            }

            // Reached only by the 1.0x path and by volumes between 0 and 1; every 5.0x case
            // returns inside the switch.
            StopTimer();
        }

        /// <summary>
        /// Stops the controller, records CalibrationStandard flow data, clears the controller,
        /// zeroes the proportional valve and stops the flow, in that order.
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
        /// Overwrites the rates written by RecordFlowRateData with 0, rounded to two places.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.CalibrationStandard);
            QAQCModel.Flow.FlowRate = Math.Round(0.0, 2);
            QAQCModel.Flow.FlowRateSetpoint = Math.Round(0.0, 2);
            // CalStdVolume is used for both the volume and its setpoint.
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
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

        #endregion

        #region Nested type: CurrentOperation

        /// <summary>
        /// Phases held in _CurrentOperation; the 5.0x switch in Tick handles one phase per tick.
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
        }

        #endregion Nested type: CurrentOperation
    }
}
