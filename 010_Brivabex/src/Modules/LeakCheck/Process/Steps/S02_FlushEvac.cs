/*
 * Runs the evacuation half of a flush cycle: vacuum stays on until FlushEvacuationDuration seconds
 * of step time have passed, then the valves close and the timer stops. Exceptions inside Tick are
 * reported through SetError, and Finish closes the vacuum valves.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Modules.Timers;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S02_FlushEvac: LeakCheckStepBase
    {
        public S02_FlushEvac(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Flush")
        {
            IsTimeOutEnabled = false;
        }
        protected override bool Finish()
        {
            StopVacuum();

            return base.Finish();
        }
        private bool IsVacuuming()
        {
            // Timed by Elapsed, the step's own time, not by the item's StartTime. With a 20 s
            // duration, vacuum stays on each tick until 20 s have passed. The status also shows
            // Parameters.CurrentCycle.
            if (Elapsed.TotalSeconds < LeakCheckModel.FlushEvacuationDuration)
            {
                SetStatus(string.Format("Cycle {2} Vacuuming {0} ({1}) sec", Elapsed.TotalSeconds.ToString("N0"), LeakCheckModel.FlushEvacuationDuration, Parameters.CurrentCycle));
                StartVacuum();
                return true;
            }

            StopVacuum();

            return false;
        }
        protected override void Tick()
        {
            try
            {
                if (IsVacuuming())
                {
                    return;
                }

                StopTimer();
            }
            catch (Exception exception)
            {
                SetError(exception.Message, true);
            }
        }
    }
}
