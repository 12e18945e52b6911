/*
 * Finds the trap flow voltage on the M1M2 side. It first pumps system pressure down to 5 psia or
 * less and notes that pressure. It then repeatedly moves the trap valve by -4500 and waits three
 * ticks, until system pressure has risen by at least 1 over that baseline. The trap voltage at
 * that point becomes the upper flow voltage, and 0.02 below it, rounded, becomes the upper off
 * voltage. Ticks wait for eight-port Position2, trap Off and loop Inline.
 */
using System;
using Brivabex.Models.Core;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.TrapValve
{
    internal sealed class S02M1M2Flow : ValveStepBase
    {
        #region [ Constructors ]

        internal S02M1M2Flow(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            base.TimeOutMinutes = 60;
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Pressure ceiling that Stage Zero pumps down to before starting; the status text gives it
        /// in psia.
        /// </summary>
        private int _TargetSystemPressure = 5;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.TrapUpperFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.TrapUpperOffVoltage = OffVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.Off, LoopValvePositions.Inline))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    if (PressureSensors.System.Value > _TargetSystemPressure)
                    {
                        this.SetStatus($"Evacuating System Pressure below {_TargetSystemPressure.ToString()} psia");
                        this.StartPumpIsoValve();
                        // Stays in Stage Zero with the pump valve open until a later tick reads 5
                        // or less.
                        break;
                    }
                    else
                    {
                        this.StopPumpIsoValve();
                    }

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
                    // Requires a rise of at least 1 over the baseline. From a baseline of 4.2, a
                    // reading of 5.0 sends the step back to Stage One for another move, while 5.2
                    // or more accepts.
                    if (PressureSensors.System.Value < InitialSystemPressure + 1)
                    {
                        this.Stage = Stages.One;
                        break;
                    }
                    FlowVoltage = VoltageSensors.Trap.Value;
                    // A reading of 3.456 gives 3.436, rounded to 3.44.
                    OffVoltage = Math.Round(VoltageSensors.Trap.Value - 0.02, 2);
                    this.StopTimer();
                    break;
            }
        }

        private void MoveTrapValve()
        {
            this.SetStatus("Finding M1M2 Flow");
             this.MoveValve(RotaryValveTypes.Trap, -4500);
        }

        #endregion [ Methods ]
    }
}
