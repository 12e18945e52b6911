/*
 * Runs the sweep/purge gas flow of the helium trapping step as a tick-driven state machine kept in
 * _CurrentOperation. The states are optional reservoir evacuation, a 6-second settle, flow start,
 * metered flow until FlowController reports the target volume, and flow shutdown. Every tick first
 * re-applies the flush valve position and returns if it is not reached. It then sets the M1
 * bulkhead preheat, holds both traps at trapping temperature and gives FlowController a reservoir
 * pressure sample before running the current state. A zero flush volume skips the valve move at
 * start and stops the timer on the first tick.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System.Diagnostics;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S11A_HeliumTrap : CtsStepBase
    {
        /// <summary>
        /// Current state: it starts at Nothing, the enum's default, and moves forward at most one
        /// state per tick, because break or return ends Tick.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Time the Stablizing state began, set when leaving Nothing.
        /// </summary>
        private DateTime _DT;
        private byte _StartingPVDac;
        /// <summary>
        /// The flow rate and the starting DAC are chosen once in FlowStarting and handed to
        /// FlowController.StartFlowing.
        /// </summary>
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Volume offset passed to StartFlowing; it is set to 0 in the constructor and not changed
        /// in this class.
        /// </summary>
        private double _TotalVolumeOffset;
        private Stopwatch stp_stabilize = new Stopwatch();

        public S11A_HeliumTrap(CoreBase core, CtsParameters parameters) : base(core, parameters, "11")
        {
            TimeOutMinutes = 120;
            _TotalVolumeOffset = 0;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // Stops the flow and records its data first. Finish then records end-of-step data and
            // turns off all valves before the error reports the final system and reservoir
            // pressures and the sensor voltages.
            FlowEnding();
            Finish();

            var v = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Flush Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {v}",true);
        }

        protected override bool Start()
        {
            // The target volume is read once at start, while Tick's zero check reads
            // Method.FlushVolume directly.
            _TargetVolume = Method.FlushVolume;
            if (_TargetVolume == 0)
                return base.Start();

            var success = GotoFlushPosition();
            if (success)
                return base.Start();

            return success;
        }

        protected override void Tick()
        {
            if (Method.FlushVolume == 0)
            {
                StopTimer();
            }
            else
            {

                var success = SetFlushPosition();
                if (!success) return;

                Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1PreheatTemperature);
                Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);

                ControlHeater1(Method.Trap1TrappingTemperature, 25, 3, -1);
                ControlHeater2(Method.Trap2TrappingTemperature, 25, 3, -1);

                // A pressure sample is taken on every tick in every state, including while
                // evacuating and stabilizing.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // Evacuation runs only when IsEvacuatingReservoirNecessary says so. While
                        // IsEvacuatingReservoir returns true the tick returns, and both checks
                        // repeat on the next tick.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir())
                                return;

                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;

                    case CurrentOperation.Stablizing:
                        // Waits 6 s of wall-clock time from _DT: if _DT was set at t=0, the next
                        // state begins on the first tick at or after t=6 s.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus($"Stabilizing");
                            return;
                        }
                        _CurrentOperation = CurrentOperation.FlowStarting;
                        break;

                    case CurrentOperation.FlowStarting:
                        // This small volume is the preflow to get minimum pressure, which would be hard to do with large flow rate.
                        if (_TargetVolume < 40)
                            _TargetFlowRate = 20;
                        else
                            _TargetFlowRate = Method.FlushTrappingFlowRate;

                        // The DAC follows the chosen flow rate. A 30 target volume forces rate 20
                        // and so the low-flow DAC. A 200 target with a method rate of 60 uses 60
                        // and the high-flow DAC, while a method rate of 30 would still give the
                        // low-flow DAC.
                        if (_TargetFlowRate < 40)
                            _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else
                            _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        StartFlow();
                        SetStatus($"Flow starting");
                        FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                        _CurrentOperation = CurrentOperation.Flowing;
                        break;

                    case CurrentOperation.Flowing:
                        // Below target, each tick writes the DAC that FlowController computes to
                        // the proportional valve. Reaching the target only switches state, and
                        // shutdown happens on the next tick.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus($"Sweep/Purge Gas Flowing {FlowController.VolumeStatus}");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        break;

                    case CurrentOperation.FlowEnding:
                        SetStatus($"Sweep/Purge Gas Finished Flowing");
                        // Shutdown happens here, and Finishing stops the timer on the following
                        // tick.
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        break;

                    case CurrentOperation.Finishing:
                        StopTimer();
                        break;
                }

            }
        }

        //-------------------------------------------------------

        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing,
        }

        //-------------------------------------------------------
       
        private bool DefaultFlushPosition()
        {
            return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveFlush,
                                          Infrastructure.Enums.TrapValvePositions.M2M3,
                                          Infrastructure.Enums.LoopValvePositions.Inline);
        }

        /// <summary>
        /// Shutdown order: stop the controller, record Flush flow-rate data, clear the controller,
        /// write DAC 0 to the proportional valve, then StopFlow. The flow data is recorded before
        /// Clear.
        /// </summary>
        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.Flush);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        /// <summary>
        /// Evacuation is skipped only when the target is at most 100 and reservoir pressure is at
        /// most 8. A target of 50 at pressure 6 skips it; a target of 50 at 9, or any target above
        /// 100, evacuates.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 100 && (PressureSensors.Reservoir.Value <= 8))
                 return false;
            else       
                return true;
        }

        /// <summary>
        /// Same sample-type choice as the flush step, but the loop valve is Inline in every case.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0)
            {
                if (GetIs7650Sample())
                {
                    return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveSampleFlush,
                                                  Infrastructure.Enums.TrapValvePositions.M2M3,
                                                  Infrastructure.Enums.LoopValvePositions.Inline);
                }
                else if (GetIs7410Sample())
                {
                    return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveSampleFlush,
                                                  Infrastructure.Enums.TrapValvePositions.M2M3,
                                                  Infrastructure.Enums.LoopValvePositions.Inline);
                }
                else
                {
                    return DefaultFlushPosition();
                }
            }

            return DefaultFlushPosition();
        }
    }
}
