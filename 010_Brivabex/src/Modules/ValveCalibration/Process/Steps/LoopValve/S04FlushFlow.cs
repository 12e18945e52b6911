/*
 * Moves the loop valve by -4500 once and lets three ticks pass. It then records the loop voltage
 * as the upper flow voltage, and 0.02 above it, rounded, as the upper off voltage. Ticks wait
 * until the valves report eight-port Position2, trap M1M2 and loop Inline.
 */
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using System;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S04FlushFlow : ValveStepBase
    {
        #region [ Constructors ]

        internal S04FlushFlow(Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopUpperFlowVoltage = FlowVoltage;
            ValvesCalibrationViewModel.LoopUpperOffVoltage = OffVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            switch (Stage)
            {
                // Stage Zero is the only move; no reading is checked before the result is taken.
                case Stages.Zero:
                    this.MoveLoopValve();
                    Stage = Stages.One;
                    break;;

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
                    // The offset is added here, the opposite sign from the inline flow step: a
                    // reading of 1.234 gives 1.254, rounded to 1.25.
                    OffVoltage = Math.Round(VoltageSensors.Loop.Value + 0.02, 2);
                    this.StopTimer();
                    break;
            }
        }

        private void MoveLoopValve()
        {
            this.SetStatus("Finding Flush Flow");
            this.MoveValve(RotaryValveTypes.Loop, -4500);
        }

        #endregion [ Methods ]
    }
}
