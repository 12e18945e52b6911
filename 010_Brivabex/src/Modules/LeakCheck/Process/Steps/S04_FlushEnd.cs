/*
 * Closes out a flush for one item. On its first tick it records the end time, an end pressure
 * rounded to two decimals and Success status, shows the inlet and position, and stops the timer.
 * Exceptions go to SetError, and Finish closes the vacuum valves.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Modules.Sequence;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Timers;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S04_FlushEnd : LeakCheckStepBase
    {
        public S04_FlushEnd(CoreBase core, ProcessParameters parameters)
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
        /// Status is set to Success whatever earlier steps recorded. The rounding stores a reading
        /// of 3.456 psia as 3.46.
        /// </summary>
        private void RecordEndData()
        {
            LeakCheckItem.EndTime = DateTime.Now;
            LeakCheckItem.EndPressure = Math.Round(PressureSensors.System.Value, 2);
            LeakCheckItem.Status = SequenceStatus.Success;
        }

        private void RecordEvacuationPressure()
        {
            LeakCheckItem.EvacuationPressure = Math.Round(PressureSensors.System.Value, 2);
        }

        protected override void Tick()
        {
            try
            {
                RecordEndData();

                SetStatus(string.Format("Inlet: {0} Position: {1}", LeakCheckItem.Inlet.ToString(), LeakCheckItem.Position.ToString()));

                StopTimer();
            }
            catch (Exception exception)
            {
                SetError(exception.Message, true);
            }
        }
    }
}
