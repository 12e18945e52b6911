/*
 * Flows M1M2Volume of gas with the trap valve on M1M2 and the loop Inline. Every tick sets heater
 * 1 through ControlTrap1, heater 2 to the M1M2 temperature and the M1 bulkhead to its desorb
 * setpoint. It then waits until the bulkhead reading passes its threshold before doing anything
 * else. An optional bake-out opens the inject and GC split valves for the first minutes of the
 * step. Flow then runs the same Nothing, Stablizing, FlowStarting, Flowing, FlowEnding, Finishing
 * sequence as the helium trap step, with the method's M1M2 rate and starting DAC and no volume
 * offset.
 */
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.SL2.Interfaces;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S13_M1_To_M2 : MptStepBase
    {
        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;

        public S13_M1_To_M2(CoreBase core, MptParameters parameters) : base(core, parameters, "13")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            // The target volume is captured before base.Start runs, and there is no zero-volume
            // shortcut here: a zero target still goes through the states.
            _TargetVolume = Method.M1M2Volume;

            return base.Start();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            ControlTrap1();
            ControlHeater2(Method.Trap2M1M2Temperature);
            // The bulkhead limit and setpoint are re-sent every tick, before the readiness wait.
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(75);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1DesorbTemperature);
            // The wait uses the trapping temperature: with BulkHead1TrappingTemperature 100, ticks
            // return here until the bulkhead reads at least 90, while the setpoint sent above is
            // the desorb temperature.
            if ((Method.BulkHead1TrappingTemperature - 10) > Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value)
            {
                SetStatus("Waiting for M1 Bulkhead");
                return;
            }
            // Timed from TimerStartTime. A duration of 2 opens InjectGas and GCSplitValve for the
            // first 2 minutes and closes them on every later tick, and 0 leaves both untouched
            // here.
            if (Method.Trap3Step13BakeOutDuration > 0)
            {
                if (DateTime.Now.Subtract(TimerStartTime).TotalMinutes < Method.Trap3Step13BakeOutDuration)
                {
                    Valves.InjectGas = true;
                    Valves.GCSplitValve = true;
                }
                else
                {
                    Valves.InjectGas = false;
                    Valves.GCSplitValve = false;
                }
            }

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:
                    // Evacuation can hold the state at Nothing for several ticks, and the bulkhead
                    // wait above can also return before the switch runs.
                    if (IsEvacuatingReservoirNecessary())
                        if (IsEvacuatingReservoir())
                            return;

                    Valves.EvacReservoir = false;

                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    break;

                case CurrentOperation.Stablizing:
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6.0)
                    {
                        SetStatus("Stabilizing");
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowStarting;
                    }
                    break;

                case CurrentOperation.FlowStarting:
                    // The method rate is used as is, with no low-volume override, and the DAC
                    // comes from the M1M2 configuration value.
                    _TargetFlowRate = Method.M1M2TrappingFlowRate;

                    _StartingPVDac = Parameters.Configuration.M1M2FlowPVStartingDAC;

                    StartFlow();
                    SetStatus("Flow starting");

                    // The offset is fixed at 0.0, and the reservoir and system pressures at flow
                    // start are passed in.
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, 0.0, PressureSensors.Reservoir.Value, PressureSensors.System.Value);

                    _CurrentOperation = CurrentOperation.Flowing;
                    break;

                case CurrentOperation.Flowing:
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus($"M1 M2 Flowing {FlowController.VolumeStatus}");
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    break;

                case CurrentOperation.FlowEnding:
                    SetStatus($"M1 M2 Finished Flowing");

                    // Stop, record, then Clear, so the flow data is recorded before the controller
                    // is cleared; the valve DAC is zeroed before StopFlow.
                    FlowController.StopFlowing();
                    RecordFlowRateData(FlowTypes.M1M2);
                    FlowController.Clear();

                    Valves.ProportionalValveDAC = 0;

                    StopFlow();

                    _CurrentOperation = CurrentOperation.Finishing;
                    break;

                case CurrentOperation.Finishing:
                    StopTimer();
                    break;
            }
        }

        /// <summary>
        /// Picks heater 1's limit from the desorb temperature band. At 100 and above, a gap over 25
        /// to the trap 1 reading uses 175, and otherwise 100 (from 130) or 50; the 50 to 100 band
        /// uses 70. Below 50, a trapping temperature under -100 with desorb at 10 or more uses 30
        /// for the first 1.5 minutes, then 20 (desorb 20 and up) or 15. For example, desorb 25 with
        /// trapping -150 gives 30 at 1 minute and 20 at 2. Other cases use 20 from 20 up, and 10
        /// below.
        /// </summary>
        private void ControlTrap1()
        {
            if (Method.Trap1DesorbTemperature >= 130.0)
            {
                if (Method.Trap1DesorbTemperature > 0.0 & (Method.Trap1DesorbTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 175, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 100, 7, 7);
                }
            }
            else if (Method.Trap1DesorbTemperature >= 100.0)
            {
                if (Method.Trap1DesorbTemperature > 0.0 & (Method.Trap1DesorbTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 175, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 50, 7, 7);
                }
            }
            else if (Method.Trap1DesorbTemperature >= 50.0)
            {
                ControlHeater1(Method.Trap1DesorbTemperature, 70, 7, 7);
            }
            else if (Method.Trap1TrappingTemperature < -100.0 & Method.Trap1DesorbTemperature >= 20.0)
            {
                if (Elapsed.TotalMinutes < 1.5)
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 30, 5, -1);
                }
                else
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 20, 5, -1);
                }
            }
            else if (Method.Trap1TrappingTemperature < -100.0 & Method.Trap1DesorbTemperature >= 10.0)
            {
                if (Elapsed.TotalMinutes < 1.5)
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 30, 5, -1);
                }
                else
                {
                    ControlHeater1(Method.Trap1DesorbTemperature, 15, 5, -1);
                }
            }
            else if (Method.Trap1DesorbTemperature >= 20.0)
            {
                ControlHeater1(Method.Trap1DesorbTemperature, 20, 6, -2);
            }
            else
            {
                ControlHeater1(Method.Trap1DesorbTemperature, 10, 6, -2);
            }
        }

        private bool IsEvacuatingReservoirNecessary()
        {
            // Same rule as the helium trap step, but with a reservoir limit of 9 instead of 8.
            if (_TargetVolume <= 100.0 && PressureSensors.Reservoir.Value <= 9.0)
            {
                return false;
            }

            return true;
        }

        private enum CurrentOperation
        {
            Nothing = 0,
            Preflush = 1,
            Stablizing = 2,
            FlowStarting = 3,
            Flowing = 4,
            FlowEnding = 5,
            Finishing = 6
        }
    }
}
