/*
 * Purges water from M2 by metering a fixed volume of 5 at flow rate 10, while M1 is held at 25 and
 * M2 at 35. Each Tick keeps M1 desorb in open, drives both trap heaters and samples reservoir
 * pressure. It then walks a state sequence: optional reservoir evacuation, a 6 second settle, flow
 * start, metered flow up to the target volume, and flow end. At the end, the proportional valve
 * DAC reached is saved in Parameters for a later Start, and the M2 and M1 bulkhead setpoints are
 * set for the next phase.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S13C_M2_H2O_Purge : CtsStepBase
    {
        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDAC;
        private double _TargetFlowRate;
        private double _TargetVolume;
        private const double H2O_PURGE_VOLUME = 5;
        private const double H2O_PURGE_FLOWRATE = 10;

        public S13C_M2_H2O_Purge(CoreBase core, CtsParameters parameters) : base(core, parameters, "13C") => GroupId = "13";

        protected override bool Finish()
        {
            RecordEndOfStepData();
            QAQCModel.ZoneTemperature.M2Setpoint = (int)Method.Trap2M1M2Temperature;
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            _TargetFlowRate = H2O_PURGE_FLOWRATE;
            _TargetVolume = H2O_PURGE_VOLUME;
            // When the stored ending DAC is 0, the configured starting DAC is used; otherwise flow
            // starts from the DAC saved by the last purge.
            if (Parameters.M1M2PVEndingDAC == 0)
                _StartingPVDAC = Parameters.Configuration.M1M2FlowPVStartingDAC;
            else _StartingPVDAC = Parameters.M1M2PVEndingDAC;
            return base.Start();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // Stops the flow and records CoolPurge flow data before Finish turns the valves off.
            FlowEnding();
            Finish();
            var voltagesString = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"S13C) M1 H2O Purge Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {voltagesString}", true);
        }

        protected override void Tick()
        {
            Valves.M1DesorbIn = true;
            ControlTrap1();
            ControlTrap2();

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);
            switch (_CurrentOperation) {
                case CurrentOperation.Nothing:
                    if (IsEvacuatingReservoirNecessary()) if (IsEvacuatingReservoir(false)) return;
                    Valves.CtsEvacReservoir = false;

                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;
                case CurrentOperation.Stablizing:
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6) {
                        SetStatus($"S13C) Stabilizing");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    return;
                case CurrentOperation.FlowStarting:
                    Valves.M1DesorbIn = true;
                    StartFlow();
                    SetStatus("Flow starting");
                    // The final argument reuses H2O_PURGE_FLOWRATE, which is 10.
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDAC, 0, PressureSensors.Reservoir.Value, PressureSensors.System.Value, H2O_PURGE_FLOWRATE);
                    _CurrentOperation = CurrentOperation.Flowing;
                    return;
                case CurrentOperation.Flowing:
                    if (FlowController.Volume < _TargetVolume) {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus($"S13C) M2 H2O Purge {FlowController.VolumeStatus}");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowEnding;
                    return;
                case CurrentOperation.FlowEnding:
                    // Must be read before FlowEnding sets the DAC to 0; reading it afterwards
                    // would store 0, and Start would then fall back to the configured DAC.
                    Parameters.M1M2PVEndingDAC = (byte)Valves.ProportionalValveDAC;
                    SetStatus("S13C) M2 H2O Purge Finished");
                    FlowEnding();
                    Valves.M1DesorbIn = false;
                    // On the next tick the Finishing case breaks, which reaches the heater setup
                    // and StopTimer below.
                    _CurrentOperation = CurrentOperation.Finishing;
                    return;
                case CurrentOperation.Finishing:
                    break;
            }
            // The subtracted 10 comes from H2O_PURGE_FLOWRATE. For example, a method M1-M2
            // temperature of 200 gives an M2 target of 190, the same offset used by the inlet
            // flush and pressure reduction steps.
            ControlHeater2(Method.Trap2M1M2Temperature - H2O_PURGE_FLOWRATE, 10, -3, 1);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1M2PreheatTemperature);
            StopTimer();
        }

        private void FlowEnding()
        {
            FlowController.StopFlowing();
            // Recording sits between StopFlowing and Clear, while the controller still holds this
            // flow's state.
            RecordFlowRateData(FlowTypes.CoolPurge);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        private void ControlTrap1()
        {
            ControlHeater1(25, 25, 2, 2);
        }

        private void ControlTrap2()
        {
            ControlHeater2(35, 25, 2, 2);
        }

        private bool IsEvacuatingReservoirNecessary()
        {
            // The volume here is always the constant 5, so the first test always passes and
            // evacuation depends only on whether reservoir pressure is above 9.
            if (_TargetVolume <= 100 && PressureSensors.Reservoir.Value <= 9) {
                return false;
            }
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
