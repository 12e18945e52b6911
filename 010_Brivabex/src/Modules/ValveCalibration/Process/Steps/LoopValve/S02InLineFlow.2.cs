/*
 * Calibration step that finds the loop valve's upper flow voltage by turning the valve in the
 * negative direction in fixed moves until the system pressure rises. Each tick first requires the
 * eight-port, trap and loop valves to reach their set positions. The step then pumps the system
 * below 5 psia, records that pressure and repeats a cycle of move, wait three ticks, check. When
 * the pressure has risen by at least 1, the loop voltage is captured, and Finish stores it on the
 * view model.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S02InlineFlow : ValveStepBase
    {
        /// <summary>
        /// Pump-down threshold in psia; Stage Zero keeps pumping while the system pressure is above
        /// it.
        /// </summary>
        private int _TargetSystemPressure = 5;

        #region Construction
        internal S02InlineFlow(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            TimeOutMinutes = 60;
        }
        #endregion

        protected override bool Finish()
        {
            // The pump isolation valve is stopped before the voltages are stored and the base
            // finish runs.
            StopPumpIsoValve();
            ValvesCalibrationViewModel.LoopUpperFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.LoopUpperOffVoltage = OffVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.In, TrapValvePositions.M1M2, LoopValvePositions.Off))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    if (PressureSensors.System.Value > _TargetSystemPressure)
                    {
                        SetStatus($"Evacuating System Pressure below {_TargetSystemPressure.ToString()} psia");
                        StartPumpIsoValve();
                    }
                    else
                    {
                        StopPumpIsoValve();
                        InitialSystemPressure = PressureSensors.System.Value;
                        Stage = Stages.One;
                    }
                    break;

                case Stages.One:
                    MoveLoopValve();
                    Stage = Stages.Two;
                    break;

                // Stages Two to Four only advance, so the pressure check in Stage Five comes three
                // ticks after each move.
                case Stages.Two:
                    Stage = Stages.Three;
                    break;

                case Stages.Three:
                    Stage = Stages.Four;
                    break;

                case Stages.Four:
                    Stage = Stages.Five;
                    break;

                case Stages.Five:
                    // Example: after pumping down to 4.2 psia, the check needs at least 5.2; a
                    // smaller rise sends the step back to Stage One for another move.
                    if (PressureSensors.System.Value >= InitialSystemPressure + 1)
                    {
                        FlowVoltage = VoltageSensors.Loop.Value;
                        // The off voltage is 0.02 below the flow voltage, rounded to two places: a
                        // reading of 1.937 gives 1.92.
                        OffVoltage = Math.Round(VoltageSensors.Loop.Value - 0.02, 2);
                        StopTimer();
                    }
                    else
                    {
                        Stage = Stages.One;
                    }
                    break;
            }
        }

        private void MoveLoopValve()
        {
            SetStatus("Finding Inline Flow");
            MoveValve(RotaryValveTypes.Loop, -4500);
        }
    }
}
