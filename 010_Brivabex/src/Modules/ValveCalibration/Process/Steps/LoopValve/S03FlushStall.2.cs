/*
 * Calibration step that finds the loop valve's lower stall voltage by moving the valve in the
 * positive direction and watching the loop voltage after each move. Each tick first requires the
 * valves at their set positions. Stage Zero moves the valve, and Stage One samples the voltage and
 * decides whether to move again. The step stops once the voltage has stopped falling often enough
 * and is at or below 1.2, and Finish stores that reading as LoopLowerStallVoltage.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.Base;
using Brivabex.Models.Core.Base;
using System;
using System.Linq;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve
{
    internal sealed class S03FlushStall : ValveStepBase
    {
        /// <summary>
        /// Counts readings that did not fall; it is never reset, so the five it needs do not have
        /// to be consecutive.
        /// </summary>
        private int _Count = 0;

        #region Construction
        internal S03FlushStall(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "ValveCalibration")
        {
            TimeOutMinutes = 60;
        }
        #endregion

        protected override bool Finish()
        {
            ValvesCalibrationViewModel.LoopLowerStallVoltage = StallVoltage;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.In, TrapValvePositions.M1M2, LoopValvePositions.Off))
                return;

            switch (Stage)
            {
                case Stages.Zero:
                    MoveLoopValve();
                    Stage = Stages.One;
                    break;

                case Stages.One:
                    // Only the latest two readings in the queue are compared; with fewer than two
                    // there is nothing to compare, and the step just moves the valve again.
                    _Voltages.Enqueue(VoltageSensors.Loop.Value);
                    if (_Voltages.Count >= 2)
                    {
                        // Skip(Count - 2).First() is the second-to-last reading, so difference is
                        // latest minus previous, for example 1.25 - 1.30 = -0.05.
                        var difference = Math.Round(_Voltages.Last() - _Voltages.Skip(_Voltages.Count - 2).First(), 2);
                        // A drop of 0.01 or more means the voltage is still falling, so the valve
                        // is moved again without counting.
                        if (difference <= -0.01)
                        {
                            Stage = Stages.Zero;
                        }
                        else if (difference >= 0.00)
                        {
                            _Count++;
                            if (_Count < 5)
                            {
                                Stage = Stages.Zero;
                            }
                            else if (_Voltages.Last() > 1.2)
                            {
                                Stage = Stages.Zero;
                            }
                            else
                            {
                                // The stored value is the sensor reading taken now, not the last
                                // value in the queue.
                                StallVoltage = VoltageSensors.Loop.Value;
                                StopTimer();
                            }
                        }
                    }
                    else
                    {
                        Stage = Stages.Zero;
                    }
                    break;
            }
        }

        private void MoveLoopValve()
        {
            SetStatus("Finding Flush Stall");
            MoveValve(RotaryValveTypes.Loop, 4500);
        }

        protected override bool Start()
        {
            SetStatus("Moving Loop Valve to Off Position");
            return base.Start();
        }
    }
}
