/*
 * Drives the loop valve in moves of -4500 and records the loop voltage as the loop upper stall
 * voltage once five non-rising samples have been seen and the reading is at least 2. Each tick
 * first requires the valves to report eight-port Position2, trap M1M2 and loop Off; until they do,
 * nothing advances. Stage Zero issues a move, and Stage One takes a sample and either sends the
 * step back to Zero or lets it fall through to record the result.
 */
using System;
using System.Linq;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S01InlineStall : ValveStepBase
    {
        #region [ Constructors ]

        internal S01InlineStall(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Counts non-rising samples; it is never reset on a rise, so the five need not be
        /// consecutive.
        /// </summary>
        private int _Count;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopUpperStallVoltage = StallVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.M1M2, LoopValvePositions.Off))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    MoveLoopValve();
                    Stage = Stages.One;
                    return;

                case Stages.One:
                    _Voltages.Enqueue(VoltageSensors.Loop.Value);

                    if (_Voltages.Count < 2)
                    {
                        Stage = Stages.Zero;
                        return;
                    }

                    // Newest reading minus the one before it, rounded to 0.01. For example, 2.43
                    // then 2.47 gives 0.04, so Stage returns to Zero and the valve moves again.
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

                        // Even after five flat samples, the stall is accepted only at 2 or more; a
                        // reading of 1.8 keeps the search moving.
                        if (_Voltages.Last() < 2)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                    }
                    break;
            }

            // Reads the sensor afresh rather than reusing the queued sample.
            StallVoltage = VoltageSensors.Loop.Value;
            this.StopTimer();
        }

        private void MoveLoopValve()
        {
            this.SetStatus("Finding Inline Stall");
            this.MoveValve(RotaryValveTypes.Loop, -4500);
        }

        protected override bool Start()
        {
            this.SetStatus("Moving Loop Valve to Off Position");
            return base.Start();
        }

        #endregion [ Methods ]
    }
}
