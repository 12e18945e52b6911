/*
 * Flows a requested volume as a state machine advanced by Tick. Optional pulse evacuation pauses
 * the flow, re-evacuates the reservoir and restarts the flow. Start takes the volume setpoint from
 * the parameters and picks the eight-port position. FlowStarting then chooses a low or high rate
 * and a starting DAC from that volume and starts the controller. While flowing, either of two
 * pulse criteria can send the machine to ReEvac, which counts attempts and either returns to
 * stabilizing or finishes once PulseEvacAttempts is exceeded. Without pulse evacuation it flows
 * once up to the requested volume.
 */
using System;

using Belrador.Common.Functions.Formats.Numerics;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.FlowRate.Process.Parameters;
using Brivabex.Modules.FlowRate.Process.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.FlowRate.Process.Steps
{
    internal sealed class S01FlowRateExtendedVolume : FlowRateStepBase
    {
        #region Nothing,//Preflush,Stablizing,FlowStarting,Flowing,FlowEnding,Finishing,ReEvac,

        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing,
            ReEvac,

        }
        private CurrentOperation _CurrentOperation;

        private DateTime _DT;
        /// <summary>
        /// Counts completed re-evacuations over the whole step. It is never reset, so the attempt
        /// limit covers all pulses together.
        /// </summary>
        private int _EvacCount;
        private double _FlowRateSetpoint;
        private byte _StartingPVDac;

        private EightPortValvePositions _sv;


        private double _VolumeSetpoint;

        #endregion

        public S01FlowRateExtendedVolume(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ExtendedFlowRate")
        {
            TimeOutMinutes = 60;
        }

        /// <summary>
        /// Stops the flow and zeroes the valve, but does not call FlowController.StopFlowing or
        /// reset M1DesorbIn.
        /// </summary>
        protected override bool Finish()
        {
            StopFlow();
            Valves.ProportionalValveDAC = 0;

            StopTimer();

            return base.Finish();
        }

        protected override bool Skip()
        {
            SetStatus("Skipping");
            return base.Skip();
        }

        protected override bool Start()
        {
            // This rate is replaced in FlowStarting, which picks 20 or 100 from the volume.
            _FlowRateSetpoint = 100;
            _VolumeSetpoint = Parameters.Volume;

            if (Configuration.E7200Value == E7200Types.Is7200Cts) _sv = EightPortValvePositions.P3_8;
            else _sv = EightPortValvePositions.P2_4_6_8;

            return base.Start();
        }

        protected override void Tick()
        {
            // no escape
            if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:

                    if (IsEvacuatingReservoir()) { return; }

                    SetEvacReservoir(false);

                    _DT = DateTime.Now;

                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;

                // wait 6 seconds after evacuation
                case CurrentOperation.Stablizing:

                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6) // was 5
                    {
                        SetStatus("Stabilizing");
                        return;
                    }

                    _CurrentOperation = CurrentOperation.FlowStarting;
                    return;

                case CurrentOperation.FlowStarting:

                    // A volume below 40 uses the low rate and the low-flow starting DAC. For
                    // example, 39.9 gives rate 20, while 40 gives rate 100 and the high-flow DAC.
                    if (_VolumeSetpoint < 40)
                    {
                        _FlowRateSetpoint = 20;
                        _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                    }
                    else
                    {
                        _FlowRateSetpoint = 100;
                        _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;
                    }

                    // 3.1.0.105
                    if (IsPulseVac() && FlowController.ExtendedVolume > 0)
                    {
                        // With pulse evacuation enabled and ExtendedVolume above 0, the start DAC
                        // is raised to 20 below FinalDAC when that is higher. FinalDAC 150 with a
                        // configured start of 60 gives 130; FinalDAC 70 gives 50, so 60 is kept.
                        if ((FlowController.FinalDAC - 20) > _StartingPVDac)
                        {
                            _StartingPVDac = Bytes.LimitToByte(FlowController.FinalDAC - 20);
                        }
                    }

                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = true;

                    StartFlow();

                    SetStatus("Flow starting");

                    // Every pass through FlowStarting, including one after a re-evacuation,
                    // restarts the controller with the chosen rate and start DAC and the full
                    // volume setpoint.
                    FlowController.StartFlowing(
                        _FlowRateSetpoint,
                        _VolumeSetpoint,
                        _StartingPVDac,
                        0,
                        PressureSensors.Reservoir.Value,
                        PressureSensors.System.Value,
                        10);

                    _CurrentOperation = CurrentOperation.Flowing;
                    return;


                case CurrentOperation.Flowing:


                    // The non-short-circuit & evaluates both sides. In pulse mode progress is
                    // judged by TotalVolume, otherwise by Volume below. Once pulse mode reaches
                    // its setpoint, the else-if is false too and the machine moves to FlowEnding.
                    if (IsPulseVac() & FlowController.TotalVolume < _VolumeSetpoint)
                    {
                        // Mode 1 takes precedence: if both flags are set, only the pressure
                        // criteria are checked.
                        if (Parameters.IsPulseEvacEnabled_1)
                        {
                            if (IsPulseEvac1Criteria())
                            {
                                FlowController.StopFlowing();
                                if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;
                                // Only the controller is stopped here. StopFlow is left to ReEvac,
                                // which calls it on every tick.
                                _CurrentOperation = CurrentOperation.ReEvac;

                                return;
                            }
                        }
                        else if (Parameters.IsPulseEvacEnabled_2)
                        {
                            if (IsPulseEvac2Criteria())
                            {
                                FlowController.StopFlowing();
                                if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;
                                _CurrentOperation = CurrentOperation.ReEvac;

                                return;
                            }
                        }

                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();

                        SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                        return;
                    }
                    else if (!IsPulseVac() && FlowController.Volume < _VolumeSetpoint)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();

                        SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                        return;
                    }

                    _CurrentOperation = CurrentOperation.FlowEnding;
                    return;



                case CurrentOperation.FlowEnding:

                    SetStatus("Finished Flowing");

                    FlowController.StopFlowing();

                    StopFlow();

                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;

                    _CurrentOperation = CurrentOperation.Finishing;
                    return;


                case CurrentOperation.ReEvac:

                    StopFlow();

                    // Stays in this state, stopping flow each tick, until reservoir evacuation has
                    // ended.
                    if (IsEvacuatingReservoir())
                    {
                        return;
                    }

                    SetEvacReservoir(false);

                    _DT = DateTime.Now;

                    _EvacCount++;

                    // With PulseEvacAttempts 3, re-evacuations 1 to 3 return to Stablizing and the
                    // 4th finishes. Mode 2 never triggers a 4th, because its criteria need a count
                    // below 3, so only mode 1 can reach this limit.
                    if (_EvacCount > Parameters.PulseEvacAttempts)
                    {
                        _CurrentOperation = CurrentOperation.Finishing;

                        return;
                    }

                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;


                case CurrentOperation.Finishing:
                    break;
            }

            // Also reached when ReEvac goes straight to Finishing, so the valve is zeroed even
            // when FlowEnding was skipped.
            Valves.ProportionalValveDAC = 0;

            StopTimer();
        }

        private bool IsPulseEvac1Criteria()
        {
            // The non-short-circuit | evaluates both conditions. With a cutoff of 500 and an
            // allowed difference of 10, reservoir 480 and system 488 trigger, because the
            // difference of 8 is within 10.
            if (PressureSensors.Reservoir.Value >= Parameters.PulseEvacReservoirCutOff |
           Math.Abs(PressureSensors.System.Value - PressureSensors.Reservoir.Value) <= Parameters.PulseEvacReservoirDiff)
            {
                return true;
            }

            return false;
        }

        private bool IsPulseEvac2Criteria()
        {
            // True once the controller's Volume exceeds the cutoff while fewer than
            // PulseEvacAttempts re-evacuations have happened.
            if (FlowController.Volume > Parameters.PulseEvacVolumeCutOff && _EvacCount < Parameters.PulseEvacAttempts)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when either pulse-evacuation flag is set.
        /// </summary>
        private bool IsPulseVac() { if (Parameters.IsPulseEvacEnabled_1) return true; else if (Parameters.IsPulseEvacEnabled_2) return true; else return false; }
    }
}
