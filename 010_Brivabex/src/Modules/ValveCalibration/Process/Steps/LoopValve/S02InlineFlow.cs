/*
 * Moves the loop valve by 4500 once and lets three more ticks pass. It then records the loop
 * voltage as the lower flow voltage, and 0.02 below it, rounded, as the lower off voltage. Ticks
 * do nothing until the valves report eight-port Position2, trap M1M2 and loop Off.
 */
using System;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S02InlineFlow : ValveStepBase
    {
        #region [ Constructors ]

        internal S02InlineFlow(Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopLowerFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.LoopLowerOffVoltage = OffVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.M1M2, LoopValvePositions.Off))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    this.MoveLoopValve();
                    Stage = Stages.One;
                    break;;

                // Stages One to Three only let three ticks pass between the move and the reading.
                case Stages.One:
                    Stage = Stages.Two;
                    break;

                case Stages.Two:
                    Stage = Stages.Three;
                    break;

                case Stages.Three:
                    Stage = Stages.Four;
                    break;

                case Stages.Four:
                    FlowVoltage = VoltageSensors.Loop.Value;
                    // Each value reads the sensor on its own; for a reading of 3.456, OffVoltage
                    // is 3.436, rounded to 3.44.
                    OffVoltage = Math.Round(VoltageSensors.Loop.Value - 0.02, 2);
                    this.StopTimer();
                    break;
            }
        }

        private void MoveLoopValve()
        {
            this.SetStatus("Finding Inline Flow");
            this.MoveValve(RotaryValveTypes.Loop, 4500);
        }

        #endregion [ Methods ]
    }
}
