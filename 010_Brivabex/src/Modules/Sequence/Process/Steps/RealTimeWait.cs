/*
 * Holds a sequence run until a given time of day, with timeouts disabled. Each Tick compares the
 * current time of day with the target, widened by a three-second buffer on each side. Before that
 * window it shows a countdown status, and after it the time left until the target on the following
 * day. Inside the window it stops the timer so the run can go on.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Sequence.Process.Steps
{
    internal class RealTimeWait : StepBase
    {
        private TimeSpan _TimeSpan;
        private TimeSpan _Buffer = new TimeSpan(0, 0, 3);

        internal RealTimeWait(CoreBase core, IProcessStatusPublisher processStatusPublisher, TimeSpan timeSpan) :
            base(core, processStatusPublisher, "0")
        {
            UniqueId = "0";
            Description = "Wait";
            IsTimeOutEnabled = false;
            _TimeSpan = timeSpan;
        }

        protected override void Tick()
        {
            try
            {
                if (DateTime.Now.TimeOfDay < _TimeSpan.Subtract(_Buffer))
                {
                    var timeSpan = DateTime.Now.TimeOfDay.Subtract(_TimeSpan);
                    var status = $"{"1) Time"} {timeSpan.ToString(@"hh\:mm\:ss")} {"until next run."}";
                    SetStatus(status);
                    return;
                }

                if (DateTime.Now.TimeOfDay > _TimeSpan.Add(_Buffer))
                {
                    // The time to the next run is the rest of today plus the target: at 23:00 with
                    // a target of 06:00 it is 1:00 + 6:00 = 7:00.
                    var timeSpan = new TimeSpan(24, 0, 0).Subtract(DateTime.Now.TimeOfDay);
                    var nextRun = timeSpan.Add(_TimeSpan);
                    var status = $"{"2) Time"} {nextRun.ToString(@"hh\:mm\:ss")} {"until next run"}";
                    SetStatus(status);
                    return;
                }

                StopTimer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
            }
        }
    }
}
