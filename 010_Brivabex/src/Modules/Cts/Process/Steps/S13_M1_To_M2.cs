/*
 * Moves the sample from trap M1 to trap M2 by desorbing M1 under a metered gas flow. Start fixes
 * the target flow rate, the volume and the starting proportional-valve DAC. Each tick sets M1
 * desorb-in and the hold valve position with traps M1M2, drives Trap1, Trap2, the M1 bulkhead and
 * the rotary blocks, and waits for the bulkhead to come within 10 degrees of its desorb
 * temperature. A state machine in _CurrentOperation then evacuates if needed, settles 6 seconds,
 * meters the flow to the target volume, shuts it down, saves the ending DAC and sets setpoints for
 * the next steps.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S13_M1_To_M2 : CtsStepBase
    {
        /// <summary>
        /// Volume boundary at which ControlTrap1 switches Trap1 from the mid-ramp setpoint to the
        /// desorb setpoint.
        /// </summary>
        private const double DESORB_STAGE_1_END_VOLUME_CC = 15;

        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDAC;
        private double _TargetFlowRate;
        private double _TargetVolume;

        public S13_M1_To_M2(CoreBase core, CtsParameters parameters) : base(core, parameters, "13A")
        {
            GroupId = "13";
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            // The cast drops the fraction toward zero, so -30.7 is stored as -30.
            QAQCModel.ZoneTemperature.M2Setpoint = (int)Method.Trap2M1M2Temperature;

            Valves.TurnOffAllValves();

            // ControlHeater1 is called with 25 only when pre-desorb water elimination is enabled,
            // after the valves are off.
            if (Method.IsM2PreDesorbH2OEliminationEnabled)
                ControlHeater1(25);

            return base.Finish();
        }

        protected override bool Start()
        {
            _TargetFlowRate = Method.M1M2TrappingFlowRate;
            _TargetVolume = Method.M1M2Volume;

            // A nonzero M1M2PVStartingDAC in Parameters takes precedence; zero falls back to the
            // configured M1M2 starting DAC.
            if (Parameters.M1M2PVStartingDAC == 0)
                _StartingPVDAC = Parameters.Configuration.M1M2FlowPVStartingDAC;
            else
                _StartingPVDAC = Parameters.M1M2PVStartingDAC;

            return base.Start();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // Stops and records the flow before Finish. The error then reports the final pressures
            // and sensor voltages.
            FlowEnding();
            Finish();

            var v = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"M1M2 Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {v}", true);
        }

        enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing
        }

        protected override void Tick()
        {
            Valves.M1DesorbIn = true;

            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveHold, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
                return;

            ControlTrap1();
            ControlHeater2(Method.Trap2M1M2Temperature);

            // The M1 bulkhead heater output is capped at 127 during the transfer; both rotary
            // blocks get 255.
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(127);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1DesorbTemperature);

            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockM1M2Temperature);

            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockM1M2Temperature);

            // With a desorb temperature of 200, the state machine waits until the bulkhead reads
            // 190 or more. No pressure samples are taken while waiting.
            if (Method.BulkHead1DesorbTemperature - 10 > Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value)
            {
                SetStatus($"Waiting for M1 Bulkhead");
                return;
            }

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {

                case CurrentOperation.Nothing:
                    // Evacuate-then-settle works as in the helium trap step. Each state change
                    // takes effect on the next tick.
                    if (IsEvacuatingReservoirNecessary())
                        if (IsEvacuatingReservoir())
                            return;

                    Valves.CtsEvacReservoir = false;
                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;

                case CurrentOperation.Stablizing:
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                    {
                        SetStatus($"Stabilizing");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    break;

                case CurrentOperation.FlowStarting:
                    Valves.M1DesorbIn = true;
                    StartFlow();                      
                    SetStatus($"Flow starting");
                    // The flow rate, volume and DAC fixed in Start are used, with an offset of 0.
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDAC, 0, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                    _CurrentOperation = CurrentOperation.Flowing;
                    break;

                case CurrentOperation.Flowing:
                    // Below target, each tick writes FlowController's DAC to the proportional
                    // valve. Reaching the target only switches state.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus($"M1 M2 Transfer {FlowController.VolumeStatus}");
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    break;

                case CurrentOperation.FlowEnding:
                    // The DAC is saved before FlowEnding writes 0 to the proportional valve, so
                    // these two lines must stay in this order.
                    Parameters.M1M2PVEndingDAC = Valves.ProportionalValveDAC;
                    SetStatus($"M1 M2 Transfer Finished");
                    FlowEnding();
                    // Closes M1 desorb-in after the flow. The first line of any later tick sets it
                    // true again until Finish turns off all valves.
                    Valves.M1DesorbIn = false;
                    _CurrentOperation = CurrentOperation.Finishing;
                    break;

                case CurrentOperation.Finishing:
                    // Cooling M2 and heat M1 Bulkhead.
                    ControlHeater2(Method.Trap2M1M2Temperature - 10, 10, -3, 1);
                    Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1M2PreheatTemperature);
                    // Trap2's lowered setpoint, Trap2M1M2Temperature - 10, matches the one the GC
                    // wait step applies.
                    StopTimer();
                    break;
            }
        }

        //-------------------------------------------------------

        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.M1M2);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        /// <summary>
        /// Two-stage Trap1 ramp keyed to the transferred volume. At 15 or less the setpoint is
        /// M1MidRampTemperature, and above it Trap1DesorbTemperature: 12 uses the mid-ramp value,
        /// 16 the desorb value. It runs on every tick, including before the flow starts.
        /// </summary>
        private void ControlTrap1()
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);

            if (FlowController.Volume > DESORB_STAGE_1_END_VOLUME_CC)
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.Trap1DesorbTemperature);
            else
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.M1MidRampTemperature);
        }

        /// <summary>
        /// Evacuation is skipped only when the target is at most 100 and reservoir pressure is at
        /// most 9. A target of 80 at 8.5 skips it; 9.5, or a target above 100, evacuates.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 100 && (PressureSensors.Reservoir.Value <= 9))
            {
                return false;
            }
            else
                return true;
        }
    }
}
