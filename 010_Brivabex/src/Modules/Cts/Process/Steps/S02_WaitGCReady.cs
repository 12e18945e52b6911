/*
 * Holds the process until the GC reports ready, keeping both traps at trapping temperature
 * meanwhile, with a timeout taken from configuration. When the method's GC ready wait option is
 * not Step2, the first tick completes the step at once.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;
using System;


namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S02_WaitGCReady : CtsStepBase
    {
        #region PUBLIC CONSTRUCTOR
        public S02_WaitGCReady(CoreBase core, CtsParameters parameters) : base(core, parameters, "2")
        {
            // Read once, when the step object is constructed.
            TimeOutMinutes = Configuration.GCWaitTimeOut;
        }
        #endregion

        #region PRIVATE METHODS
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            if (Method.GCReadyWaitOption == GCReadyWaitOption.Step2)
            {
                // Once ready, the elapsed step time is stored on the sequence item rounded to two
                // decimals (3.456 minutes becomes 3.46) before the step completes.
                if (!IsGCReady())
                {
                    SetStatus("Waiting for GC Ready");
                    return;
                }
                else
                {
                    //Update Sequence Item
                    SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(Elapsed.TotalMinutes, 2);
                }
            }

            StopTimer();
        }
        #endregion
    }
}
