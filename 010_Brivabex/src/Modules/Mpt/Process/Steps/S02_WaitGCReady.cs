/*
 * Waits for the GC to report ready when the method's wait option puts that wait in this step, and
 * records how long it took. The constructor ties the base timeout to the configured GC wait limit
 * and switches it off for the no-timeout option. Tick also raises its own timeout error for the
 * plain Step2 option. When IsAnyStep2 is false, the step finishes on the first tick.
 */
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S02_WaitGCReady : MptStepBase
    {
        public S02_WaitGCReady(CoreBase core, MptParameters parameters)
            : base(core, parameters, "2")
        {
            TimeOutMinutes = Configuration.GCWaitTimeOut;
            if (Method.GCReadyWaitOption == Infrastructure.Enums.GCReadyWaitOption.Step2NoTimeOut) IsTimeOutEnabled = false;
        }

        #region Finishing/Starting
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        #endregion

        protected override void Tick()
        {            
            Valves.MasterCryoValve = false;

            if (Method.GCReadyWaitOption == Infrastructure.Enums.GCReadyWaitOption.Step2)
            {
                // Example: with GCWaitTimeOut 10 and 10.5 minutes since the timer start, the error
                // reads GC Wait Timeout 10.50 (10.00) and the tick ends.
                if (DateTime.Now.Subtract(TimerStartTime).TotalMinutes > Configuration.GCWaitTimeOut)
                {
                    string Status = string.Format("GC Wait Timeout {0} ({1})",
                        DateTime.Now.Subtract(TimerStartTime).TotalMinutes.ToString("N2"),
                            Configuration.GCWaitTimeOut.ToString("N2"));
                    SetError(Status, true);
                    return;
                }
            }

            if (Method.GCReadyWaitOption.IsAnyStep2())
            {
                if (!IsGCReady())
                {
                    SetStatus("Waiting for GC Ready");
                    return;
                }

                // Stored rounded to two decimals, so 3.456 minutes becomes 3.46.
                SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(DateTime.Now.Subtract(TimerStartTime).TotalMinutes, 2);
            }
            StopTimer();
        }
    }
}
