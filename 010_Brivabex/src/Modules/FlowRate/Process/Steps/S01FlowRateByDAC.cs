/*
 * Drives a flow at a fixed proportional-valve DAC value as a state machine advanced by Tick. It
 * follows the same sequence as the rate-controlled step: evacuate, stabilize for six seconds,
 * start, flow and stop. The controller is started with the DAC from the parameters instead of a
 * rate target. Flow ends once the controller's volume reaches a fixed 250. The eight-port valve
 * position chosen in Start depends on the 7200Cts configuration.
 */
using System;

using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.FlowRate.Process.Parameters;
using Brivabex.Modules.FlowRate.Process.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.FlowRate.Process.Steps
{
    internal sealed class S01FlowRateByDAC : FlowRateStepBase
    {
        private readonly byte _DAC;


        internal S01FlowRateByDAC(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "FlowRateByDAC")
        {            
            TimeOutMinutes = 60;

            // The byte comes from FlowRateProcessByDAC, which converted the process argument.
            _DAC = Parameters.FlowRateDAC;            

        }
        #region CurrentOperation, Nothing, Preflush,Stablizing, FlowStarting,Flowing,FlowEnding,Finishing,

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
        private CurrentOperation _CurrentOperation;

        /// <summary>
        /// Chosen once in Start, P3_8 for 7200Cts and P2_4_6_8 otherwise; every tick requests it
        /// again.
        /// </summary>
        private EightPortValvePositions _sv;
        private DateTime _DT;
        
        #endregion

        /// <summary>
        /// Stops the controller and the flow and zeroes the valve, then defers to base.Finish.
        /// Unlike FlowEnding, it leaves M1DesorbIn alone.
        /// </summary>
        protected override bool Finish()
        {
            FlowController.StopFlowing();
            StopFlow();
            Valves.ProportionalValveDAC = 0;
          
            StopTimer();

            return base.Finish();
        }        

        protected override bool Start()
        {
            if ( Configuration.E7200Value == E7200Types.Is7200Cts) _sv = EightPortValvePositions.P3_8;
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

                    // Nothing else happens until the reservoir stops evacuating; then evacuation
                    // is switched off and the stabilize clock starts.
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

                    StartFlow();
                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = true;
                    SetStatus("Flow starting");
                    // The controller is given the DAC to hold; only the current reservoir pressure
                    // is passed with it.
                    FlowController.StartFlowingStaticDAC(_DAC, PressureSensors.Reservoir.Value);

                    _CurrentOperation = CurrentOperation.Flowing;
                    return;

                case CurrentOperation.Flowing:

                    // 250 is a fixed volume limit here, independent of any parameter. At 249.8 the
                    // tick keeps flowing; at 250 it moves to FlowEnding.
                    if (FlowController.Volume < 250)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                        return;
                    }

                    _CurrentOperation = CurrentOperation.FlowEnding;

                    return;

                case CurrentOperation.FlowEnding:

                    // The proportional valve keeps its last DAC here; Finish zeroes it.
                    SetStatus("Finished Flowing");

                    FlowController.StopFlowing();

                    if (Configuration.E7200Value == E7200Types.Is7200Cts) Valves.M1DesorbIn = false;

                    StopFlow();

                    _CurrentOperation = CurrentOperation.Finishing;

                    return;

                case CurrentOperation.Finishing:
                    break;
            }

            StopTimer();
        }
    }
}
