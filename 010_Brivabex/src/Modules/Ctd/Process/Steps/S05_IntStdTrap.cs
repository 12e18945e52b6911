/*
 * Traps a measured volume of internal standard by driving the proportional valve from a flow
 * controller, moving through a small state machine one state change per tick. After the reservoir
 * finishes evacuating, it waits 6 seconds, picks a flow rate and starting DAC, and starts flow. It
 * then updates the DAC each tick until the controller's volume reaches the target, stops flow,
 * records flow data and ends. With pressure compensation, a volume offset computed from current
 * and preflush pressures can cover the whole target, and then no flow is started. A 15-minute
 * timeout ends flow and reports the end pressures and voltages.
 */
using System;
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S05_IntStdTrap : CtdStepBase
    {
        public S05_IntStdTrap(CoreBase core, CtdParameters parameters) : base(core, parameters, "5")
        {
            TimeOutMinutes = 15;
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

        /// <summary>
        /// On timeout, flow is stopped and its data recorded before Finish shuts the valves. The
        /// error message carries the final system and reservoir pressures and the stream, trap and
        /// loop voltages.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            FlowEnding();
            Finish();
            string ModeString = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Int. Std. Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {ModeString}", true);
        }

        private CurrentOperation _CurrentOperation;
        private DateTime? _DT;
        private double _TargetVolume = 0;
        private double _TargetFlowRate;
        private byte _StartingPVDac;
        private double _TotalVolumeOffset;

        protected override bool Start()
        {
            // The target is captured once at Start, but Tick checks SequenceItem.IntStdVolume
            // directly for the zero-volume skip.
            _TargetVolume = SequenceItem.IntStdVolume;
            return base.Start();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;
            if (SequenceItem.IntStdVolume == 0)
            {
                StopTimer();
                return;
            }
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Three, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            // Reservoir pressure is sampled into the flow controller on every tick, whatever the
            // current state.
            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);
            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:
                    if (IsEvacuatingReservoir(false)) return;
                    Valves.EvacReservoir = false;
                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    break;

                case CurrentOperation.Stablizing:
                    if (!_DT.HasValue) _DT = DateTime.Now;
                    if (DateTime.Now.Subtract(_DT.Value).TotalSeconds < 6)
                    {
                        SetStatus("Stabilizing");
                        break;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    break;

                case CurrentOperation.FlowStarting:
                    // Example: a target of 25 gives rate 20 and the low-flow starting DAC. A
                    // target of 100 with a method rate of 50 gives the high-flow DAC; with a
                    // method rate of 30 it gives the low-flow DAC.
                    if (_TargetVolume < 40) _TargetFlowRate = 20; else _TargetFlowRate = Method.IntStdTrappingFlowRate;
                    if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC; else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;
                    if (Method.IsPresCompCalcEnabled)
                    {
                        // The offset comes from the target, the current system pressure, the
                        // preflush pressure stored in step 4 and the instrument volume. When
                        // compensation is off, the offset stays 0.
                        _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.InternalStandardPreflushPressure, Method.InstrumentVolume);
                        if (_TotalVolumeOffset >= _TargetVolume)
                        {
                            // When the offset already meets the target, SetData loads the
                            // controller without starting flow, and the next tick goes straight to
                            // ending.
                            FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                            _CurrentOperation = CurrentOperation.FlowEnding;
                            break;
                        }
                    }
                    StartFlow();
                    SetStatus("Flow starting");
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                    _CurrentOperation = CurrentOperation.Flowing;
                    break;

                case CurrentOperation.Flowing:
                    // Until the controller's volume reaches the target, the DAC is refreshed from
                    // the controller on each tick.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        if (Method.IsPresCompCalcEnabled) SetStatus($"Int. Std. Flowing {FlowController.VolumeStatus}, I: {FlowController.InitialSystemPressure.ToString("N2")} P: {Parameters.InternalStandardPreflushPressure.ToString("N2")}"); // Process Step 5 Status
                        else SetStatus($"Int. Std. Flowing {FlowController.VolumeStatus}"); // Process Step 5 Status
                        break;
                    }
                    _CurrentOperation = CurrentOperation.FlowEnding;
                    break;

                case CurrentOperation.FlowEnding:
                    SetStatus("Int. Std. Finished Flowing");
                    FlowEnding();
                    _CurrentOperation = CurrentOperation.Finishing;
                    break;

                case CurrentOperation.Finishing:
                    StopTimer(); break;
            }
        }

        /// <summary>
        /// Flow data is recorded after the controller stops and before Clear resets it; the DAC is
        /// then zeroed and flow stopped.
        /// </summary>
        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.InternalStandard);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

    }
}
