/*
 * Runs the calibration-standard trapping step as a state machine driven by repeated Tick calls.
 * Start picks trap and loop valve positions from the requested volume and sets the target volume.
 * Each Tick then holds the master cryo valve, sets the stream valve to J1 and heats the trap.
 * Volumes of 5 or more are metered through FlowController stage by stage. Volumes from 1 up to 5
 * flush and isolate the sample loop in stopwatch-timed stages instead. Flow readings are recorded
 * when flow ends, and Finish or OnTimeOut closes every valve.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;
using System.Diagnostics;
using System.Threading;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    sealed class S07_CalStdTrap : MptStepBase
    {
        #region Fields

        /// <summary>
        /// Stage of the large-volume sequence, kept between ticks; Start sets it to FlowStarting.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Minutes of step Elapsed after which Tick's own timeout check applies to large volumes;
        /// the constructor sets it to 20 again.
        /// </summary>
        private double _SampleTimeOut = 20;//Minutes

        /// <summary>
        /// Flow rate chosen by GetFlowRateParameters for the current target volume.
        /// </summary>
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Volume credited by the SVC calculation before flowing. It is only reassigned when
        /// pressure compensation is enabled; otherwise it keeps its earlier value, which is zero on
        /// a new instance.
        /// </summary>
        private double _TotalVolumeOffset;
        /// <summary>
        /// Proportional valve DAC the flow controller starts from, chosen by flow rate.
        /// </summary>
        private byte _StartingPVDac;

        /// <summary>
        /// Time the Stablizing stage began, measured against a 6 second wait.
        /// </summary>
        private DateTime _DT;

        /// <summary>
        /// Trap and loop valve positions chosen in Start and applied again on every Tick.
        /// </summary>
        private TrapValvePositions _tv;
        private LoopValvePositions _lv;

        /// <summary>
        /// Times the 6 second loop flush in the small-volume path; it starts once the loop valve
        /// reports Flush.
        /// </summary>
        private Stopwatch myStopWatch = new Stopwatch();
        /// <summary>
        /// Times the 6 second equilibration after the stream valve reports Off.
        /// </summary>
        private Stopwatch myStopWatch_2 = new Stopwatch();

        #endregion Fields

        #region Constructors

        public S07_CalStdTrap(CoreBase core, MptParameters parameters) : base(core, parameters, "7")
        {
            _SampleTimeOut = 20;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Records end-of-step data first, then closes all valves before the base finish runs.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        /// <summary>
        /// Ends any flow, records its data and finishes the step. The error is then built from
        /// pressure and valve-voltage readings taken after the valves have closed.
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

            SetError(String.Format("Cal. Std. Timed Out. " +
                                   "End Sys: {0}. End Res:{1}. {2}",
                                    PressureSensors.System.Value.ToString("N2"),
                                    PressureSensors.Reservoir.Value.ToString("N2"),
                                    s),true);
        }

        /// <summary>
        /// Called repeatedly while the step timer runs. Every path either returns to wait for the
        /// next tick or reaches StopTimer at the end. A CalStdVolume of 0 stops at once. A volume
        /// above 0 but below 1 matches neither branch and also falls straight through to StopTimer.
        /// </summary>
        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (SequenceItem.CalStdVolume == 0)
            {
                StopTimer();
                return;
            }

            // Each tick sets the stream valve to J1 with the trap and loop positions from Start.
            // While this reports failure, the rest of the tick is skipped.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.J1, _tv, _lv)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);

            if (SequenceItem.CalStdVolume >= 5)
            {
                // If at least half the setpoint has flowed (30 of 50 gives 0.6), flow is stopped
                // and recorded and the state becomes Finishing. The switch below then breaks and
                // StopTimer ends the step in this same tick. Under half, the error carries ending
                // pressures and valve voltages, and IsTimedOut is set instead.
                if (Elapsed.TotalMinutes > _SampleTimeOut)
                {
                    if (FlowController.Volume / FlowController.VolumeSetpoint >= 0.5)
                    {
                        SetError("Cal.Std. Timed Out. Continuing on", false);

                        Valves.ResIsoValve = false;
                        FlowController.StopFlowing();
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                    }
                    else
                    {
                        var s = string.Format("SSV: {0} TV: {1} LV: {2}",
                                            VoltageSensors.Stream.Value,
                                            VoltageSensors.Trap.Value,
                                            VoltageSensors.Loop.Value
                                           );

                        SetError(string.Format("Cal. Std. Time Out. " +
                                               "Ending System Psia: {0}. Ending Reservoir Psia:{1}. {2}",
                                               PressureSensors.System.Value.ToString("N2"),
                                               PressureSensors.Reservoir.Value.ToString("N2"),
                                               s), true);

                        IsTimedOut = true;
                        return;
                    }
                }

                // Feeds the current reservoir pressure to the flow controller on every tick of the
                // large-volume path, in every stage.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:

                        // Evacuation is skipped only for targets up to 250 with reservoir pressure
                        // at or below 3. While IsEvacuatingReservoir reports true, the tick ends
                        // here and the check repeats on the next tick.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir()) return;

                        Valves.EvacReservoir = false;

                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Stablizing:

                        // Waits 6 seconds from _DT before moving on to FlowStarting.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                            return;
                        }
                        _CurrentOperation = CurrentOperation.FlowStarting;
                        return;

                    case CurrentOperation.FlowStarting:

                        // Sets _TargetFlowRate and _StartingPVDac for this flow.
                        GetFlowRateParameters(Method.CalStdTrappingFlowRate);

                        // Get TotalVolume from SVC
                        if (Method.IsPresCompCalcEnabled)
                        {
                            // With pressure compensation, the offset comes from the target, the
                            // current system pressure, the calibration preflush pressure and the
                            // instrument volume. If the offset already covers the target, the
                            // controller only receives the data through SetData and no flow
                            // starts. The next tick then records it in FlowEnding.
                            _TotalVolumeOffset = SVC.GetSVC(_TargetVolume,
                                                             PressureSensors.System.Value,
                                                             Parameters.CalibrationStandardPreflushPressure,
                                                             Method.InstrumentVolume);

                            if (_TotalVolumeOffset >= _TargetVolume)
                            {
                                FlowController.SetData(
                                _TargetFlowRate,
                                _TargetVolume,
                                _StartingPVDac,
                                _TotalVolumeOffset,
                                PressureSensors.Reservoir.Value,
                                PressureSensors.System.Value);
                                _CurrentOperation = CurrentOperation.FlowEnding;
                                return;
                            }
                        }

                        StartFlow();

                        SetStatus("Flow starting");

                        // Starts metered flow toward _TargetVolume from _StartingPVDac, passing
                        // the offset and current pressures, with a 10 minute limit.
                        FlowController.StartFlowing(
                        _TargetFlowRate,
                        _TargetVolume,
                        _StartingPVDac,
                        _TotalVolumeOffset,
                        PressureSensors.Reservoir.Value,
                        PressureSensors.System.Value,
                        10 // maxMinutes
                        );

                        _CurrentOperation = CurrentOperation.Flowing;
                        return;

                    case CurrentOperation.Flowing:

                        // While delivered Volume is below target, each tick copies the
                        // controller's DAC to the proportional valve and shows progress. Once it
                        // reaches the target, the next tick ends flow.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus(string.Format("Cal. Std. Flowing {0}", FlowController.VolumeStatus));
                            return;
                        }

                        _CurrentOperation = CurrentOperation.FlowEnding;
                        return;

                    case CurrentOperation.FlowEnding:

                        // Stops and records the flow; the following tick reaches Finishing, breaks
                        // out of the switch and stops the timer.
                        SetStatus("Cal. Std. Finished Flowing");
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;

                    case CurrentOperation.Finishing:
                        break;
                }
            }
            else if (SequenceItem.CalStdVolume >= 1)
            {
                // Small-volume path for volumes from 1 up to 5. Before the flush timer starts, the
                // loop valve is commanded to Flush if it is not already there. The thread then
                // sleeps 2 seconds and the tick returns, so the position is read again next tick.
                // Once the timer runs, this check is skipped.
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

                // The reservoir isolation valve stays open for the first 6 seconds to flush the
                // loop, then closes.
                if (myStopWatch.Elapsed.TotalSeconds < 6)
                {
                    Valves.ResIsoValve = true;
                    SetStatusBySeconds("Flushing Loop", myStopWatch.Elapsed.TotalSeconds, 6);
                    return;
                }

                Valves.ResIsoValve = false;

                // The stream valve is commanded Off the same way, one 2 second attempt per tick,
                // before equilibration timing starts.
                if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.Off)
                { }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(EightPortValvePositions.Off);
                    Thread.Sleep(2000);
                    return;
                }

                if (!myStopWatch_2.IsRunning) myStopWatch_2.Start();

                if (myStopWatch_2.Elapsed.TotalSeconds < 6)
                {
                    SetStatusBySeconds("Equilibrating", myStopWatch_2.Elapsed.TotalSeconds, 6);
                    return;
                }

                // After 6 seconds of equilibration the loop valve is moved to Off the same way;
                // then flow data is recorded with the requested volume.
                if (Instrument.Instrument7200.RotaryValveController.LoopValvePosition == LoopValvePositions.Off)
                { }
                else
                {
                    Instrument.Instrument7200.RotaryValveController.SetLoopValvePosition(LoopValvePositions.Off);
                    Thread.Sleep(2000);
                    return;
                }

                Record1ccFlowRateData();
            }

            StopTimer();
        }

        /// <summary>
        /// Shared end of flow for the normal path, the half-volume timeout and OnTimeOut. It stops
        /// the controller and records calibration-standard flow data before Clear is called. It
        /// then zeroes the proportional valve and calls StopFlow.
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
        /// Records flow data, then overwrites the QA/QC flow values. Rate and rate setpoint become
        /// 0, and volume and volume setpoint both become the requested volume rounded to 2 places,
        /// e.g. 1.237 becomes 1.24.
        /// </summary>
        private void Record1ccFlowRateData()
        {
            RecordFlowRateData(FlowTypes.CalibrationStandard);

            QAQCModel.Flow.FlowRate = 0;
            QAQCModel.Flow.FlowRateSetpoint = 0;
            QAQCModel.Flow.Volume = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
            QAQCModel.Flow.VolumeSetpoint = Math.Round(Parameters.SequenceItem.CalStdVolume, 2);
        }

        /// <summary>
        /// Volumes of 5 or more use M2M3 with loop Inline, and 1 up to 5 turns both Off; below 1,
        /// the previous values stay. The state begins at FlowStarting and the target equals the
        /// requested volume before the base start runs.
        /// </summary>
        protected override bool Start()
        {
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

            _CurrentOperation = CurrentOperation.FlowStarting;
            _TargetVolume = SequenceItem.CalStdVolume;

            return base.Start();
        }

        /// <summary>
        /// Returns false only when the target is at most 250 and reservoir pressure is at most 3.
        /// For example, target 100 at 2.5 skips evacuation, while a target of 300 always evacuates.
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
        /// Targets under 40 use a fixed rate of 20; otherwise the method rate is used. Rates under
        /// 40 start from the low-flow DAC and others from the high-flow DAC. For example, target
        /// 100 with method rate 50 gives rate 50 and the high-flow DAC, while target 20 gives rate
        /// 20 and the low-flow DAC.
        /// </summary>
        private void GetFlowRateParameters(double flowrate)
        {
            if (_TargetVolume < 40) _TargetFlowRate = 20;
            else _TargetFlowRate = flowrate;

            if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
            else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;
        }

        #endregion Methods

        /// <summary>
        /// Stages of the large-volume path; Tick acts on the stored stage and moves it forward.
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
    }
}
