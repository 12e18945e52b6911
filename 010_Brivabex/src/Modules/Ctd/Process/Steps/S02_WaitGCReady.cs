/*
 * Waits for the GC to report ready when the method's wait option is one of the step-2 options, and
 * records how long that took; with any other option the step ends on its first tick. The timeout
 * comes from configuration and is turned off for the no-timeout option.
 */
using System;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S02_WaitGCReady : CtdStepBase
    {
        public S02_WaitGCReady(CoreBase core, CtdParameters parameters) : base(core, parameters, "2")
        {
            TimeOutMinutes = Configuration.GCWaitTimeOut;
            if (Method.GCReadyWaitOption == GCReadyWaitOption.Step2NoTimeOut) IsTimeOutEnabled = false;
        }


        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.TurnOffAllValvesExceptFocuserBakeOut();
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = false;
            if (Method.GCReadyWaitOption.IsAnyStep2())
            {
                if (!IsGCReady())
                {
                    SetStatus("Waiting for GC Ready");
                    return;
                }

                // The wait is stored in minutes rounded to two places; for example, 3.14159
                // becomes 3.14.
                SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(Elapsed.TotalMinutes, 2);
            }
            StopTimer();
        }
    }
}
