/*
 * Traps a metered volume of internal standard. Each tick sets the valves, holds the trap
 * temperatures, feeds a reservoir pressure sample to the flow controller and advances a state
 * machine. The sequence runs: reservoir evacuation, a 6-second settle, choice of flow rate and
 * starting valve DAC, an optional pressure-compensation offset, then flow until the controller's
 * volume reaches the target, then stop and record rate data. A timeout stops flow, finishes the
 * step and reports end pressures and valve voltages as an error.
 */
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;
using System;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S05_IntStdTrap : CtsStepBase
    {
        /// <summary>
        /// Starts at Nothing because that is the enum's default value. Within one step object,
        /// ticks move it forward through the cases below.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Time reservoir evacuation finished; start of the 6-second stabilizing window.
        /// </summary>
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;

        /// <summary>
        /// Read from the sequence item in Start; compared against FlowController.Volume while
        /// flowing.
        /// </summary>
        private double _TargetVolume;
        /// <summary>
        /// Pressure-compensation offset. It stays 0 unless the calculation is enabled, and is
        /// passed to the flow controller in both the start and skip paths.
        /// </summary>
        private double _TotalVolumeOffset;

        #region PUBLIC CONSTRUCTOR
        public S05_IntStdTrap(CoreBase core, CtsParameters parameters) : base(core, parameters, "5")
        {
            UniqueId = "5";
            GroupId = "5";
            // Fixed 60-minute limit, independent of volume or flow rate.
            TimeOutMinutes = 60.0;
        }
        #endregion

        #region PRIVATE METHODS
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        /// <summary>
        /// Flow is stopped and the step finished before the error is set, so the proportional valve
        /// is zeroed and valves are off when the end system and reservoir pressures and stream,
        /// trap and loop voltages are reported.
        /// </summary>
        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            FlowEnding();
            Finish();
            string voltageState = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError( $"Int. Std. Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {voltageState}",true);
        }

        protected override bool Start()
        {
            _TargetVolume = SequenceItem.IntStdVolume;
            return base.Start();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.IntStandard, TrapValvePositions.M2M3, LoopValvePositions.Inline))
            { return; }

            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            //Take Reservoir Samples
            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:
                    //EVAC RESERVOIR
                    if (IsEvacuatingReservoir(false))
                    { return; }
                    else
                    {
                        // The reservoir evac valve is closed explicitly and the settle clock
                        // started on the same tick evacuation ends.
                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                    }
                    break;

                case CurrentOperation.Stablizing:
                    // Example: evacuation ended at time t, so status shows Stabilizing until t+6
                    // s. The next tick after that goes to FlowStarting.
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                    {
                        SetStatus("Stabilizing"); return;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    break;

                case CurrentOperation.FlowStarting:
                    //PRE-START FLOW RATE
                    if (_TargetVolume < 40)
                    {
                        // Volumes under 40 force rate 20 regardless of the method. For example,
                        // volume 25 uses 20, while volume 100 uses IntStdTrappingFlowRate.
                        _TargetFlowRate = 20;
                    }
                    else
                    {
                        _TargetFlowRate = Method.IntStdTrappingFlowRate;
                    }

                    // The starting DAC follows the chosen rate: below 40 takes the low-flow
                    // configured DAC, otherwise the high-flow one. So a forced rate of 20 always
                    // takes the low-flow value.
                    if (_TargetFlowRate < 40)
                    { _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC; }
                    else
                    { _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC; }
                    if (Method.IsPresCompCalcEnabled)
                    {
                        _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.InternalStandardPreflushPressure, Method.InstrumentVolume);
                        // If the compensation offset already covers the target volume, StartFlow
                        // and StartFlowing are skipped. The controller only receives the data, and
                        // the state jumps to FlowEnding, which still records rate data.
                        if (_TotalVolumeOffset >= _TargetVolume)
                        {
                            FlowController.SetData(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                            _CurrentOperation = CurrentOperation.FlowEnding;
                            break;
                        }
                    }

                    //Start Flowing
                    StartFlow();
                    SetStatus("Flow starting");
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10);
                    _CurrentOperation = CurrentOperation.Flowing;
                    break;

                case CurrentOperation.Flowing:
                    // Below target, each tick copies the controller's computed DAC to the
                    // proportional valve. At or past target, the state moves to FlowEnding on the
                    // same tick without a further DAC update.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        //Update Flow Controller values
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus(string.Format("Int. Std. Flowing {0}", FlowController.VolumeStatus));
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    break;

                case CurrentOperation.FlowEnding:
                    SetStatus("Int. Std. Finished Flowing");
                    FlowEnding();
                    _CurrentOperation = CurrentOperation.Finishing;
                    break;

                case CurrentOperation.Finishing:
                    // A separate state means the timer stops on the tick after flow ends, not on
                    // the same one.
                    StopTimer();
                    break;
            }
        }

        /// <summary>
        /// Shared by the normal path and OnTimeOut. Rate data is recorded after StopFlowing and
        /// before Clear, then the proportional valve is set to 0 and StopFlow is called.
        /// </summary>
        private void FlowEnding()
        {
            //FINISH FLOWING
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.InternalStandard);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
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
        #endregion
    }
}
