/*
 * Counterpart of the M1M2 stall search in the other direction. The trap valve moves by 4500 per
 * cycle until the trap voltage stops falling, and the accepted voltage becomes the trap lower
 * stall voltage. Ticks wait for eight-port Position2, trap Off and loop Inline, and the step
 * timeout is 60 minutes.
 */
using System;
using System.Linq;
using Brivabex.Models.Core;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.TrapValve
{
    internal sealed class S03M2M3Stall : ValveStepBase
    {
        #region [ Constructors ]

        internal S03M2M3Stall(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            base.TimeOutMinutes = 60;
        }

        #endregion [ Constructors ]

        #region [ Fields ]

        /// <summary>
        /// Samples with no fall, counted over the whole step.
        /// </summary>
        private int _Count;

        #endregion [ Fields ]

        #region [ Methods ]

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.TrapLowerStallVoltage = StallVoltage;

            return base.Finish();
        }

        protected override void Tick()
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
                    _Voltages.Enqueue(VoltageSensors.Trap.Value);

                    if (_Voltages.Count < 2)
                    {
                        Stage = Stages.Zero;
                        return;
                    }

                    // Newest minus previous, rounded to 0.01: 1.30 then 1.25 gives -0.05, still
                    // falling, so the valve moves again.
                    var delta = Math.Round((_Voltages.Last() - _Voltages.Skip(_Voltages.Count - 2).First()), 2);

                    if (delta <= -0.01)
                    {
                        Stage = Stages.Zero;
                        return;
                    }
                    else if (delta >= 0)
                    {
                        // A flat or rising sample counts toward the total. The search ends only on
                        // the fifth such sample, and only if the reading is at most 1.4, so a
                        // reading of 1.5 keeps it moving.
                        _Count++;
                        if (_Count < 5)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                        if (_Voltages.Last() > 1.4)
                        {
                            Stage = Stages.Zero;
                            return;
                        }

                    }
                    break;
            }

            StallVoltage = VoltageSensors.Trap.Value;
            this.StopTimer();
        }

        private void MoveTrapValve()
        {
            this.SetStatus("Finding M2M3 Stall");
            this.MoveValve(RotaryValveTypes.Trap, 4500);
        }

        /// <summary>
        /// Sets the status text before base.Start runs; the Tick stages later replace it with the
        /// search message.
        /// </summary>
        protected override bool Start()
        {
            this.SetStatus("Moving Trap Valve to Off Position");
            return base.Start();
        }

        #endregion [ Methods ]
    }
}
