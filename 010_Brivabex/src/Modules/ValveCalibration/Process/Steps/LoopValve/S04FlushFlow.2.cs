/*
 * Calibration step that finds the loop valve's lower flow voltage in the same way as the
 * inline-flow step, but turns the valve in the positive direction. Each tick first requires the
 * valves at their set positions. The step then pumps the system below 5 psia by switching the pump
 * isolation valve directly, records that pressure, and repeats move, wait three ticks, check until
 * the pressure has risen by at least 1. Finish writes the captured flow voltage, and an off
 * voltage 0.02 above it, to the view model.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S04FlushFlow : ValveStepBase
    {
        /// <summary>
        /// Pump-down threshold in psia used by Stage Zero.
        /// </summary>
        private int _TargetSystemPressure = 5;

        #region Construction
        internal S04FlushFlow(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            TimeOutMinutes = 60;
        }
        #endregion

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopLowerFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.LoopLowerOffVoltage = OffVoltage;

            return base.Finish();
        }

        /// <summary>
        /// Skipping changes no valves or view-model values; the step only reports the status and
        /// returns true.
        /// </summary>
        protected override bool Skip()
        {
            SetStatus("Skipping");

            return true;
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
                        Valves.PumpIsoValve = true;
                    }
                    else
                    {
                        Valves.PumpIsoValve = false;
                        InitialSystemPressure = PressureSensors.System.Value;
                        Stage = Stages.One;
                    }
                    break;

                case Stages.One:
                    MoveLoopValve();
                    Stage = Stages.Two;
                    break;

                // Stages Two to Four only advance, which delays the pressure check by three ticks
                // after each move.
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
                    // Example: from 3.8 psia the check needs 4.8 or more; otherwise Stage One
                    // moves the valve again.
                    if (PressureSensors.System.Value >= InitialSystemPressure + 1)
                    {
                        FlowVoltage = VoltageSensors.Loop.Value;
                        // Here the off voltage sits 0.02 above the flow voltage, on the opposite
                        // side from the inline-flow step: a flow reading of 1.22 gives 1.24.
                        OffVoltage = Math.Round(VoltageSensors.Loop.Value + 0.02, 2);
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
            SetStatus("Finding Flush Flow");
            MoveValve(RotaryValveTypes.Loop, 4500);
        }
    }
}
