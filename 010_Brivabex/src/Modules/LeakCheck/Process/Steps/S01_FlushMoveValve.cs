/*
 * Prepares a flush cycle for one leak-check item. Start picks the stream-select position for the
 * item's inlet and moves a tower autosampler when one is used. Each tick then requests the valves;
 * once they are in place, the item's start time, start pressure and position voltage are recorded
 * and the timer stops. Finish closes the vacuum valves.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Modules.Sequence;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Timers;
using Brivabex.Infrastructure.Extensions;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S01_FlushMoveValve : LeakCheckStepBase
    {
        private Belrador.IMS.Enums.EightPortValvePositions _StreamSelectPosition;
        public S01_FlushMoveValve(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Flush")
        {
            IsTimeOutEnabled = false;
        }

        protected override bool Finish()
        {
            StopVacuum();

            return base.Finish();
        }
        /// <summary>
        /// A false result means the tower move failed, and SetTowerPosition has already reported
        /// that error.
        /// </summary>
        protected override bool Start()
        {
            _StreamSelectPosition = GetNinePortValvePosition(LeakCheckItem.Inlet);

            if (SetTowerPosition())
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Inlet 7200 reads the instrument's stream voltage sensor. Any other inlet reads the
        /// voltage of the rotary autosampler indexed by that inlet value.
        /// </summary>
        private double GetPositionVoltage()
        {
            return LeakCheckItem.Inlet == 7200
                ? VoltageSensors.Stream.Value
                : Instrument.RotaryAutoSamplers[LeakCheckItem.Inlet].Voltage;
        }

        private void RecordStartData()
        {
            LeakCheckItem.Status = SequenceStatus.Running;
            LeakCheckItem.StartTime = DateTime.Now;
            LeakCheckItem.StartPressure = Math.Round(PressureSensors.System.Value, 2);
            LeakCheckItem.PositionVoltage = GetPositionVoltage();
        }
        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(_StreamSelectPosition, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }

            // On either CTS variant, a system pressure above 26 psia throws before any start data
            // is recorded, so the item keeps its earlier status and times.
            if (IsCts() && PressureSensors.System.Value > 26)
            {
                throw new Exception(string.Format("System Pressure is above {0} psia", 26));
            }

            RecordStartData();

            StopTimer();
        }

        private bool IsCts()
        {
            return Parameters.Configuration.E7200Value.Is7200Cts() || Parameters.Configuration.E7200Value.Is7200CtsC2();
        }
    }
}
