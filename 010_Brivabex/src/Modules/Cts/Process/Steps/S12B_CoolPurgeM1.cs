/*
 * Cool-purges M1 by metering a target gas volume from the reservoir through the proportional
 * valve. Each Tick keeps M1 desorb in open, sets the valves to standby nine with M1M2 traps, holds
 * both trap heaters and feeds a reservoir pressure sample to the flow controller. It then advances
 * a state machine: evacuate the reservoir if needed, settle for 6 seconds, start flow at rate 20,
 * drive the valve DAC from the controller until the volume is reached, stop the flow and wait 0.2
 * minutes, then finish. A timeout stops the flow, finishes and raises an error with pressures and
 * valve voltages.
 */
using Belrador.IMS.Enums;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S12B_CoolPurgeM1 : CtsStepBase
    {
        private CurrentOperation _CurrentOperation;
        private DateTime _FirstStabilization;
        private DateTime? _SecondStabilization;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;

        public S12B_CoolPurgeM1(CoreBase core, CtsParameters parameters) : base(core, parameters, "12B") => GroupId = "12";

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
            Valves.CtsEvacReservoir = false;
            // Unlike the other valves this step used, M1 desorb in is left open after Finish.
            Valves.M1DesorbIn = true;
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // The flow controller is stopped and cleared before Finish, so metering does not
            // continue after a timeout.
            FlowEnding();
            Finish();
            var voltagesString = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Cool Purge Timed Out. End Sys.: {PressureSensors.System.Value.ToString("N2")} Psia. End Res.:{PressureSensors.Reservoir.Value.ToString("N2")}. {voltagesString} Psia", true);
        }

        protected override bool Start()
        {
            // The target volume is read from the method at each Start. It also decides whether the
            // reservoir must be evacuated first.
            _TargetVolume = Method.M1CoolPurgeVolume;
            return base.Start();
        }

        protected override void Tick()
        {
            Valves.M1DesorbIn = true;
            if (!SetValvesAndGetSuccess(EightPortValvePositions.StandbyPositionNine, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation) {
                case CurrentOperation.Nothing:
                    // Evacuation repeats tick by tick while IsEvacuatingReservoir returns true.
                    // Only after that is the reservoir evac valve closed and the settle time
                    // started.
                    if (IsEvacuatingReservoirNecessary()) if (IsEvacuatingReservoir(false)) return;
                    Valves.CtsEvacReservoir = false;

                    _FirstStabilization = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;
                case CurrentOperation.Stablizing:
                    // Six second settle, measured from the moment evacuation ended.
                    if (DateTime.Now.Subtract(_FirstStabilization).TotalSeconds < 6) {
                        SetStatus("Stabilizing");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    return;
                case CurrentOperation.FlowStarting:
                    _TargetFlowRate = 20;

                    _StartingPVDac = Parameters.Configuration.M1M2FlowPVStartingDAC; //Tie directly to instr param;
                    StartFlow();
                    SetStatus("Flow starting");
                    // The starting DAC from the configuration and the reservoir and system
                    // pressures sampled now seed the controller, together with rate 20 and the
                    // method's target volume.
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, 0, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                    _CurrentOperation = CurrentOperation.Flowing;
                    return;
                case CurrentOperation.Flowing:
                    // While the measured volume is below the target, the controller supplies the
                    // next proportional valve DAC on each tick.
                    if (FlowController.Volume < _TargetVolume) {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus($"Cool Purge M1 {FlowController.VolumeStatus}");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowEnding;
                    return;
                case CurrentOperation.FlowEnding:
                    FlowEnding();
                    // Stamped once, on the first FlowEnding tick. FlowEnding() still runs on each
                    // tick of the 0.2 minute (12 second) wait.
                    if (!_SecondStabilization.HasValue) _SecondStabilization = DateTime.Now;
                    if (DateTime.Now.Subtract(_SecondStabilization.Value).TotalMinutes < 0.2) {
                        SetStatus("Final Stabilization");
                        return;
                    }

                    _CurrentOperation = CurrentOperation.Finishing;
                    return;
                case CurrentOperation.Finishing:
                    SetStatus("Cool Purge M1 Finished");
                    // Unlike the other cases, which return, this one breaks and reaches StopTimer.
                    break;
            }
            StopTimer();
        }

        private void FlowEnding()
        {
            FlowController.StopFlowing();
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        private bool IsEvacuatingReservoirNecessary()
        {
            // Evacuation is skipped only when the volume is at most 100 and the reservoir is at or
            // below 9. For example, volume 80 at 8 skips it, while volume 150 evacuates at any
            // reservoir pressure.
            if (_TargetVolume <= 100 && PressureSensors.Reservoir.Value <= 9) return false;
            return true;
        }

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
