/*
 * Drives the trap valve in moves of -4500 and stores the trap voltage as the trap upper stall
 * voltage once it stops rising, with a 60 minute step timeout. Ticks wait until the valves report
 * eight-port Position2, trap Off and loop Inline. Any exception in a tick is passed to SetError
 * with its message instead of escaping Tick.
 */
using System;
using System.Linq;
using Brivabex.Models.Core;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.TrapValve
{
    internal sealed class S01M1M2Stall : ValveStepBase
    {
        #region [ Constructors ]

        internal S01M1M2Stall(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            base.TimeOutMinutes = 60;
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Counts non-rising samples across the whole step; it is never reset on a rise.
        /// </summary>
        private int _Count;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.TrapUpperStallVoltage = StallVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            try
            {
                if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2, TrapValvePositions.Off, LoopValvePositions.Inline))
                    return;

                switch (Stage)
                {
                    case Stages.Zero:
                        this.MoveTrapValve();
                        Stage = Stages.One;
                        return;

                    case Stages.One:
                        // Uses the trap sensor, and the constructor's seed is also a trap reading,
                        // so the first pair compares readings from the same sensor.
                        _Voltages.Enqueue(VoltageSensors.Trap.Value);

                        if (_Voltages.Count < 2)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                        // Newest minus previous trap reading, rounded to 0.01. For example, 2.31
                        // then 2.36 gives 0.05, a rise, so Stage returns to Zero and the valve
                        // moves again.
                        var delta = Math.Round((_Voltages.Last() - _Voltages.Skip(_Voltages.Count - 2).First()), 2);

                        if (delta >= 0.01)
                        {
                            Stage = Stages.Zero;
                            return;
                        }
                        else if (delta <= 0)
                        {
                            // Only the fifth non-rising sample can end the search, and only if the
                            // reading is at least 2.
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

                // Stores a fresh trap reading, not the queued one.
                StallVoltage = VoltageSensors.Trap.Value;
                this.StopTimer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
            }
        }

        private void MoveTrapValve()
        {
            this.SetStatus("Finding M1M2 Stall");
             this.MoveValve(RotaryValveTypes.Trap, -4500);
        }

        #endregion [ Methods ]
    }
}
