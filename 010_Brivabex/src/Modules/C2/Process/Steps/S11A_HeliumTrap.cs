/*
 * Meters a flush gas volume through the trap as a tick-driven state machine. It evacuates the
 * reservoir if needed, stabilizes for 6 seconds, starts the flow controller and follows its
 * proportional valve DAC until the target volume is reached, then ends flow. Start positions for
 * the flush unless FlushVolume is zero, in which case Tick stops on its first call. OnTimeOut ends
 * flow, finishes and reports final pressures.
 */
using System;
using System.Diagnostics;

using Belrador.IMS.Enums;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.C2.Process.Parameters;

using static Brivabex.Infrastructure.C2.PositionReferences;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S11A_HeliumTrap : C2StepBase
    {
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

        /// <summary>
        /// Stage kept across ticks; it starts at Nothing.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Fixed at 0 in the constructor and passed to StartFlowing as its offset argument.
        /// </summary>
        private readonly double _TotalVolumeOffset;
        private readonly Stopwatch stp_stabilize = new Stopwatch();

        public S11A_HeliumTrap(CoreBase core, C2Parameters parameters) : base(core, parameters, "11")
        {
            // Gives the base step a 120-minute timeout, after which OnTimeOut applies.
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

            FlowEnding();
            Finish();

            var IMSStatus = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";

            SetError($"Flush Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {IMSStatus}");
        }

        protected override bool Start()
        {
            // The target volume is captured before the zero check, so Tick always sees the method
            // value.
            _TargetVolume = Method.FlushVolume;
            if (_TargetVolume == 0) return base.Start();

            var result = GotoFlushPosition(); 
            if (result) return base.Start();
            return result;
        }

        protected override void Tick()
        {
            // A zero flush volume ends the step on the first tick without setting valves.
            if (Method.FlushVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetFlushPosition()) return;

            // The bulkhead preheat setpoint and a heater maximum of 255 are reapplied on every
            // tick, before the trap and column heaters.
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1PreheatTemperature);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3);


            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:

                    // Same gate as the sample step, with thresholds of 100 for volume and 8 for
                    // reservoir pressure.
                    if (IsEvacuatingReservoirNecessary()) if (IsEvacuatingReservoir()) return;

                    Valves.CtsEvacReservoir = false;
                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;

                case CurrentOperation.Stablizing:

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

                    // Targets under 40 flow at a fixed 20; a target of 30 gives 20, while 100 uses
                    // FlushTrappingFlowRate. The starting DAC band then splits at a rate of 40.
                    if (_TargetVolume < 40) _TargetFlowRate = 20;
                    else _TargetFlowRate =  Method.FlushTrappingFlowRate;

                    if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                    else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                    StartFlow();
                    SetStatus("Flow starting");

                    // The offset is always zero here, and the final argument is 10 where the
                    // sample step passes 5.
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset,
                                                PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);

                    _CurrentOperation = CurrentOperation.Flowing;

                    return;

                case CurrentOperation.Flowing:
                    // Flow follows the controller until Volume reaches the target, and the status
                    // shows the controller's VolumeStatus.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus($"Sweep/Purge Gas Flowing {FlowController.VolumeStatus}");
                    }
                    else _CurrentOperation = CurrentOperation.FlowEnding;

                    return;

                case CurrentOperation.FlowEnding:
                    SetStatus("Sweep/Purge Gas Finished Flowing");
                    FlowEnding();
                    _CurrentOperation = CurrentOperation.Finishing;
                    return;

                // Reached on the tick after FlowEnding; breaking out lets StopTimer end the step.
                case CurrentOperation.Finishing:
                    break;
            }
            StopTimer();
        }

        private bool DefaultFlushPosition()
        {
            return  SetValvesAndGetSuccess((EightPortValvePositions)Ports.P2, TrapValvePositions.M2M3, LoopValvePositions.Inline);
        }

        /// <summary>
        /// Records the data as a flush flow before the controller is cleared, then zeroes the DAC
        /// and stops flow.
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
        /// For example, a target of 80 with reservoir pressure 5 skips evacuation.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 100 && PressureSensors.Reservoir.Value <= 8) return false;
            return true;
        }

        /// <summary>
        /// 7650 and 7410 samples use port M5; all others, and a zero flush volume, use P2. Unlike
        /// the helium flush step, the loop is inline here.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0)
            {                
                if(GetIs7650Sample())
                {
                    return SetValvesAndGetSuccess((EightPortValvePositions)Ports.M5, TrapValvePositions.M2M3, LoopValvePositions.Inline);

                } else if (GetIs7410Sample())
                {
                    return SetValvesAndGetSuccess((EightPortValvePositions)Ports.M5, TrapValvePositions.M2M3, LoopValvePositions.Inline);

                } else
                {
                    return DefaultFlushPosition();
                }

            }
            else return DefaultFlushPosition();
        }
    }
}
