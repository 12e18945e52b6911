/*
 * Holds the run until the GC reports ready, keeping the four trap regulators running meanwhile,
 * with a time limit taken from configuration.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Modules.Methods.Models.C2;
using System;

namespace Brivabex.Modules.C2.Process.Steps
{
    sealed class S02_WaitGCReady : C2StepBase
    {
        public S02_WaitGCReady(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "2")
        {
            base.TimeOutMinutes = Configuration.GCWaitTimeOut;
        }
        protected override Boolean Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }
        protected override void Tick()
        {
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3, -1);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3, -1);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3, -1);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3, -1);

            // Waits only when the method assigns the GC-ready wait to this step. Otherwise the
            // step reaches StopTimer on its first tick without recording a wait time.
            if (Method.GCReadyWaitOption == GCReadyWaitOption.Step2)
            {
                if (!IsGCReady())
                {
                    SetStatus("Waiting for GC Ready");
                    return;
                }
                // Stores the wait time in minutes rounded to two decimals: 4 min 30.6 s gives
                // 4.51.
                SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(Elapsed.TotalMinutes, 2);
            }
            
            StopTimer();
        }
    }
}
