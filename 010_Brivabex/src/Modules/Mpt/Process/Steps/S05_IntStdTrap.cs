/*
 * Traps a set volume of internal standard through the proportional valve. Start takes the target
 * volume from the sequence item and begins the state machine at FlowStarting. Each Tick first
 * reapplies the valves and Trap 1 control and feeds a reservoir pressure sample to the flow
 * controller. It then advances one state: start the flow, drive the valve DAC until the volume
 * reaches the target, end the flow, then stop. On timeout the flow is ended and the step finished
 * before the error is reported with end pressures and valve voltages.
 */
using System;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.IMS;
using Belrador.IMS.Enums;
using SL2 = Belrador.SL2;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S05_IntStdTrap : MptStepBase
    {
        public S05_IntStdTrap(CoreBase core, MptParameters parameters)
            : base(core, parameters, "5")
        {
        }

        #region Finishing/Starting
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }
        #endregion

        #region Timeout Stuff
        // override from step that allows us to report what we intended to inject.

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            FlowEnding();
            Finish();
            string timedoutstatus = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
            SetError(string.Format("Int. Std. Timed Out. End Sys: {0}. End Res:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), timedoutstatus), true);
        }

        /// <summary>
        /// Stops and records the flow before clearing the controller, then zeroes the proportional
        /// valve DAC. It is used by both the normal end and the timeout path.
        /// </summary>
        void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.InternalStandard);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }
        #endregion
        private enum CurrentOperation
        {
            Nothing, Preflush, Stablizing, FlowStarting, Flowing, FlowEnding, Finishing
        }

        private CurrentOperation _CurrentOperation;

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(EightPortValvePositions.M2M3, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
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
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                    {
                        SetStatus("Stabilizing");
                        return;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    break;
                case CurrentOperation.FlowStarting:
                    // Example: a target volume of 30 forces a flow rate of 20, which is under 40
                    // and picks the low-flow starting DAC. A target of 50 with a method rate of 60
                    // uses 60 and the high-flow DAC.
                    if (_TargetVolume < 40) _TargetFlowRate = 20;
                    else _TargetFlowRate = Method.IntStdTrappingFlowRate;
                    if (_TargetFlowRate < 40) _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                    else _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;
                    if (Method.IsPresCompCalcEnabled)
                    {
                        // The volume correction uses the current system pressure and the one saved
                        // by the preflush step. If the correction already covers the target, the
                        // controller is only loaded with the data and flowing is skipped; the step
                        // goes straight to FlowEnding on the next tick.
                        _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.InternalStandardPreflushPressure, Method.InstrumentVolume);
                        if (_TotalVolumeOffset >= _TargetVolume)
                        {
                            FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                            _CurrentOperation = CurrentOperation.FlowEnding;
                            return;
                        }
                    }
                    StartFlow();
                    SetStatus("Flow starting");
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                    _CurrentOperation = CurrentOperation.Flowing;
                    break;
                case CurrentOperation.Flowing:
                    // While the controller's volume is under the target, each tick takes a new
                    // valve DAC from the controller. Once the target is reached the state moves on
                    // and the tick returns without setting the DAC.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus(string.Format("Internal Standard Flowing {0}", FlowController.VolumeStatus));
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowEnding;
                        return;
                    }
                    break;
                case CurrentOperation.FlowEnding:
                    SetStatus("Internal Standard Finished Flowing");
                    FlowEnding();
                    _CurrentOperation = CurrentOperation.Finishing;
                    break;
                case CurrentOperation.Finishing:
                    // Stopping happens one tick after FlowEnding, so the finished status is set
                    // for at least one tick.
                    StopTimer();
                    break;
            }
        }
        double _TargetFlowRate;
        double _TargetVolume;
        double _TotalVolumeOffset;
        byte _StartingPVDac;
        DateTime _DT;

        protected override bool Start()
        {
            _CurrentOperation = CurrentOperation.FlowStarting;
            // The target volume is read on each start. The flow rate and starting DAC are derived
            // from it in FlowStarting.
            _TargetVolume = SequenceItem.IntStdVolume;
            return base.Start();
        }
    }
}
