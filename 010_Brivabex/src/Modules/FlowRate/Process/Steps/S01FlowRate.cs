/*
 * Drives a fixed-rate flow as a state machine advanced by Tick. Each tick first holds the valves
 * in position and samples reservoir pressure, then advances at most one state. It waits out
 * reservoir evacuation, pauses six seconds to stabilize, and starts the flow controller with the
 * requested rate and a 1000 volume target. It then copies the controller's DAC to the proportional
 * valve until that volume is reached, and shuts the flow down. Finish performs the same shutdown
 * and stops the timer.
 */
using System;

using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.FlowRate.Process.Parameters;
using Brivabex.Modules.FlowRate.Process.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.FlowRate.Process.Steps
{
    internal sealed class S01FlowRate : FlowRateStepBase
    {
        /// <summary>
        /// This field and _TotalVolumeOffset are set to 0 by the constructor and passed straight to
        /// StartFlowing.
        /// </summary>
        private readonly byte _StartingPVDac;
        private readonly double _TargetFlowRate;

        private readonly double _TotalVolumeOffset;

        #region Nothing, Flowing,FlowEnding,Finishing,Preflush,Stablizing,FlowStarting,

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
        /// Starts at Nothing, the enum's default value; Preflush is never assigned.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        private DateTime _DT;

        private double _TargetVolume;

        #endregion

        internal S01FlowRate(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "FlowRate")
        {
            _StartingPVDac = 0;
            _TotalVolumeOffset = 0;

            TimeOutMinutes = 60;

            _TargetFlowRate = Parameters.FlowRate;
        }

        protected override bool Finish()
        {
            FlowController.StopFlowing();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
            // M1DesorbIn is driven only on the 7200Cts configuration, the same case in which
            // FlowStarting switches it on.
            if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;

            StopTimer();

            return true;
        }

        protected override bool Skip()
        {
            SetStatus("Skipping");
            return true;
        }

        protected override bool Start()
        {
            // The volume target is set here and not in the constructor. The same value starts the
            // controller and decides when Flowing ends.
            _TargetVolume = 1000;

            return base.Start();
        }

        protected override void Tick()
        {
            // no escape
            if (!SetValvesAndGetSuccess(EightPortValvePositions.P2_4_6_8, TrapValvePositions.M1M2,
                LoopValvePositions.Inline)) return;

            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:

                    // wait for evacc
                    if (IsEvacuatingReservoir()) { return; }

                    // start
                    SetEvacReservoir(false);

                    // wait
                    _DT = DateTime.Now;

                    _CurrentOperation = CurrentOperation.Stablizing;
                    return;

                // wait 6 seconds after evacuation
                case CurrentOperation.Stablizing:

                    // This is a wall-clock wait measured from the end of evacuation. A tick 5.9 s
                    // after it still reports Stabilizing; the first tick at or after 6 s moves on.
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6) // was 5
                    {
                        SetStatus("Stabilizing");
                        return;
                    }

                    _CurrentOperation = CurrentOperation.FlowStarting;
                    return;

                case CurrentOperation.FlowStarting:

                    StartFlow();
                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = true;

                    SetStatus("Flow starting");

                    // Passes the rate, the 1000 target, a starting valve DAC of 0, a zero volume
                    // offset, and the current reservoir and system pressures.
                    FlowController.StartFlowing(
                        _TargetFlowRate,
                        _TargetVolume,
                        _StartingPVDac,
                        _TotalVolumeOffset,
                        PressureSensors.Reservoir.Value,
                        PressureSensors.System.Value,
                        10);

                    _CurrentOperation = CurrentOperation.Flowing;
                    return;

                case CurrentOperation.Flowing:

                    if (FlowController.Volume < _TargetVolume)
                    {
                        // While the volume is below the target, each tick copies the controller's
                        // computed DAC onto the proportional valve. The valve therefore follows
                        // the controller only as often as Tick runs.
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();

                        SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                        return;
                    }

                    _CurrentOperation = CurrentOperation.FlowEnding;
                    return;


                case CurrentOperation.FlowEnding:
                    // If the volume exactly equals the target, StopFlowing is skipped here, but
                    // the valve is still zeroed and the flow stopped below.
                    if (FlowController.Volume > _TargetVolume)
                    {
                        SetStatus("Finished Flowing");

                        FlowController.StopFlowing();
                    }
                    
                    Valves.ProportionalValveDAC = 0;
                    StopFlow();
                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;

                    _CurrentOperation = CurrentOperation.Finishing;
                    return;

                case CurrentOperation.Finishing:
                    break;
            }

            // Only Finishing, or a state with no case, reaches this call, because every other case
            // returns.
            StopTimer();
        }
    }
}
