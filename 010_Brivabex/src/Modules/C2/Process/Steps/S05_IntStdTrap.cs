/*
 * Traps a metered volume of internal standard through a flow controller, run as a state machine
 * that advances one stage per tick. Each tick first requires stream Position3, trap M2M3 and loop
 * Inline, holds trapping temperatures and feeds a reservoir pressure sample to the flow
 * controller. The stages close out reservoir evacuation, wait 6 seconds and choose a flow rate and
 * starting valve DAC. They then either start flow or, when pressure compensation shows enough is
 * already present, go straight to ending. Flow ends through FlowEnding, and the Finishing stage
 * falls out of the switch to StopTimer.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S05_IntStdTrap : C2StepBase
    {
        #region Fields

        /// <summary>
        /// Starts at Nothing, the enum's first member, so a new instance begins by closing out
        /// reservoir evacuation.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        /// <summary>
        /// Set only when pressure compensation is enabled; otherwise StartFlowing receives this
        /// field's unchanged value.
        /// </summary>
        private double _TotalVolumeOffset;

        #endregion Fields

        #region Constructors

        public S05_IntStdTrap(CoreBase core, C2Parameters parameters) : base(core, parameters, "5")
        {
            GroupId = "5";
            // Allows 15 minutes, after which OnTimeOut stops flow and ends the step with an error.
            TimeOutMinutes = 15;
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            // FlowEnding runs before Finish so flow data is recorded and the proportional valve
            // zeroed before all valves are turned off.
            FlowEnding();
            Finish();
            // Stream, trap and loop valve voltage readings go into the error text so the message
            // shows where the valves stood.
            var opt1 = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Int. Std. Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {opt1}"
                , true
                );
        }

        protected override bool Start()
        {
            // The target volume is read once at start, and later ticks do not re-read it from the
            // sequence item.
            _TargetVolume = SequenceItem.IntStdVolume;
            return base.Start();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position3, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:
                    {
                        //Closeout evacuation of reservoir,
                        //start flow
                        if (IsEvacuatingReservoir(false)) return;
                        // Reached once IsEvacuatingReservoir returns false; until then the tick
                        // returns and the check repeats on the next tick.
                        Valves.CtsEvacReservoir = false;
                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        return;
                    }
                case CurrentOperation.Stablizing:
                    //Wait about 6 seconds after CtsEvacReservoir is closed to allow system to equalize
                    {
                        // The 6 seconds are timed from _DT rather than Elapsed, so the wait starts
                        // when the evacuation valve closed.
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                        {
                            SetStatus("Stabilizing");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowStarting;
                        }
                        return;
                    }

                case CurrentOperation.FlowStarting:
                    {
                        //Adjust the target flow rate based on volume.
                        if (_TargetVolume < 40) _TargetFlowRate = 20;
                        else _TargetFlowRate = Method.IntStdTrappingFlowRate;

                        // Adjust the Starting Point DAC based on flow rate.
                        if (_TargetFlowRate < 40)
                            _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else
                            _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        // For example, a 30 volume gives rate 20 and the low-flow starting DAC,
                        // while a 100 volume with a method rate of 50 gives rate 50 and the
                        // high-flow DAC. With compensation on, GetSVC takes the target, the
                        // current system pressure, the pressure stored by the preflush step and
                        // the instrument volume.
                        if (Method.IsPresCompCalcEnabled)
                        {
                            _TotalVolumeOffset = SVC.GetSVC(_TargetVolume, PressureSensors.System.Value, Parameters.InternalStandardPreflushPressure, Method.InstrumentVolume);

                            //To keep from trapping more volume than required, trap only what is necesssary.
                            if (_TotalVolumeOffset >= _TargetVolume)
                            {
                                // When the offset already covers the target, the controller is
                                // loaded with the data but no flow starts. The next tick goes to
                                // FlowEnding to record it.
                                FlowController.SetData(
                                    _TargetFlowRate,
                                    _TargetVolume,
                                    _StartingPVDac,
                                    _TotalVolumeOffset,
                                    PressureSensors.Reservoir.Value,
                                    PressureSensors.System.Value
                                    );

                                _CurrentOperation = CurrentOperation.FlowEnding;
                                return;
                            }
                        }

                        // Flow is opened and the controller started with the target, starting DAC,
                        // offset and both current pressures. Its final argument is 10 here and 5
                        // in the calibration standard step.
                        StartFlow();
                        SetStatus("Flow starting");

                        FlowController.StartFlowing(
                            _TargetFlowRate,
                            _TargetVolume,
                            _StartingPVDac,
                            _TotalVolumeOffset,
                            PressureSensors.Reservoir.Value,
                            PressureSensors.System.Value,
                            10
                            );

                        _CurrentOperation = CurrentOperation.Flowing;
                        return;
                    }

                case CurrentOperation.Flowing:
                    {
                        // Each tick under target pushes the controller's new DAC to the
                        // proportional valve. The check compares the controller's Volume against
                        // the target volume itself.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus($"Int. Std. Flowing {FlowController.VolumeStatus}");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        return;
                    }

                case CurrentOperation.FlowEnding:
                    {
                        SetStatus("Int. Std. Finished Flowing");
                        // Moves to Finishing, whose next tick breaks out of the switch to
                        // StopTimer.
                        FlowEnding();
                        _CurrentOperation = CurrentOperation.Finishing;
                        return;
                    }

                case CurrentOperation.Finishing:
                    break;
            }

            StopTimer();
        }

        private void FlowEnding()
        {
            // Stops the controller, records its data as internal standard, clears it, then zeroes
            // the proportional valve and stops flow. Both the normal path and OnTimeOut use it.
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.InternalStandard);
            FlowController.Clear();

            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        #endregion Methods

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
