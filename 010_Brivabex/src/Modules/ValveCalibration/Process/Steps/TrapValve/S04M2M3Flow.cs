/*
 * Finds the trap flow voltage on the M2M3 side. It pumps system pressure down to 5 psia or less
 * and records that baseline. It then moves the trap valve by 4500 and waits three ticks, repeating
 * until system pressure is at least 1 above the baseline. The trap voltage then becomes the lower
 * flow voltage, and 0.02 above it, rounded, becomes the lower off voltage.
 */
using System;
using Brivabex.Models.Core;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.TrapValve
{
    internal sealed class S04M2M3Flow : ValveStepBase
    {
        #region [ Constructors ]

        internal S04M2M3Flow(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            base.TimeOutMinutes = 60;
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Pressure limit for Stage Zero; the status text gives it in psia.
        /// </summary>
        private int _TargetSystemPressure = 5;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.TrapLowerFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.TrapLowerOffVoltage = OffVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.Off, LoopValvePositions.Inline))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    // While pressure is above 5, the step opens the pump isolation valve and stays
                    // in Stage Zero.
                    if (PressureSensors.System.Value > _TargetSystemPressure)
                    {
                        this.SetStatus($"Evacuating System Pressure below {_TargetSystemPressure.ToString()} psia");
                        this.StartPumpIsoValve();
                        break;
                    }
                    else
                    {
                        this.StopPumpIsoValve();
                    }

                    // Baseline for the Stage Five check, taken once per step after pump-down.
                    this.InitialSystemPressure = PressureSensors.System.Value;
                    this.Stage = Stages.One;
                    break;

                case Stages.One:
                    this.MoveTrapValve();
                    this.Stage = Stages.Two;
                    break;

                case Stages.Two:
                    this.Stage = Stages.Three;
                    break;

                case Stages.Three:
                    this.Stage = Stages.Four;
                    break;

                case Stages.Four:
                    this.Stage = Stages.Five;
                    break;

                case Stages.Five:
                    // With a baseline of 3.0, a reading below 4.0 returns to Stage One and moves
                    // the valve again; 4.0 or more ends the step.
                    if (PressureSensors.System.Value < InitialSystemPressure + 1)
                    {
                        this.Stage = Stages.One;
                        break;
                    }
                    FlowVoltage = VoltageSensors.Trap.Value;
                    // The offset is added here, unlike the M1M2 flow step: 1.234 becomes 1.254,
                    // rounded to 1.25.
                    OffVoltage = Math.Round(VoltageSensors.Trap.Value + 0.02, 2);
                    this.StopTimer();
                    break;
            }
        }

        private void MoveTrapValve()
        {
            this.SetStatus("Finding M2M3 Flow");
            this.MoveValve(RotaryValveTypes.Trap, 4500);
        }

        #endregion [ Methods ]
    }
}
