/*
 * Searches for the loop voltage plateau with the loop valve at Flush, moving it by -4500 per cycle
 * and storing the accepted voltage as the loop lower stall voltage. Stage Zero moves and Stage One
 * samples. A rise of 0.01 or more, fewer than five non-rising samples in total, or a reading under
 * 2 each send the step back to Zero.
 */
using System;
using System.Linq;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S03FlushStall : ValveStepBase
    {
        #region [ Constructors ]

        internal S03FlushStall(Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Total number of samples with no rise; it keeps growing across the whole step.
        /// </summary>
        private int _Count;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopLowerStallVoltage = StallVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.M1M2, LoopValvePositions.Flush))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    MoveLoopValve();
                    Stage = Stages.One;
                    return;

                case Stages.One:
                    _Voltages.Enqueue(VoltageSensors.Loop.Value);

                    // Because of the seeded reading from the constructor, the first loop sample
                    // here is compared against a trap reading.
                    if (_Voltages.Count < 2)
                    {
                        Stage = Stages.Zero;
                        return;
                    }

                    // Newest minus previous, rounded to two places: 2.50 after 2.50 gives 0, which
                    // counts toward the five.
                    var delta = Math.Round((_Voltages.Last() - _Voltages.Skip(_Voltages.Count - 2).First()), 2);

                    if (delta >= 0.01)
                    {
                        Stage = Stages.Zero;
                        return;
                    }
                    else if (delta <= 0)
                    {
                        _Count++;
                        if (_Count < 5)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                        if (_Voltages.Last() < 2)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                    }
                    break;
            }

            // Uses a fresh sensor read, not the last queued value.
            StallVoltage = VoltageSensors.Loop.Value;
            this.StopTimer();
        }

        private void MoveLoopValve()
        {
            this.SetStatus("Finding Flush Stall");
            this.MoveValve(RotaryValveTypes.Loop, -4500);
        }

        #endregion [ Methods ]
    }
}
