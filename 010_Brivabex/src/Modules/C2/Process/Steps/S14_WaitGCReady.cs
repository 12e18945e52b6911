/*
 * Waits for the GC to report ready, with the timeout taken from the configured GC wait instead of
 * a per-step value. When the method selects waiting at this step, each tick holds Trap1 at zero
 * heater output on a setpoint of 25 and ramps Trap2 down with the same call the M1-to-M2 transfer
 * makes when it finishes. It then polls IsGCReady and stores the wait time on the sequence item
 * once the GC is ready. Any other wait option stops the step on its first tick, after only the M1
 * bulkhead setpoint has been written.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;
    using System;

    /// <summary>
    /// Wait for GC to get ready.
    /// </summary>
    /// <seealso cref="Brivabex.Modules.C2.Process.Steps.StepBase" />
    internal sealed class S14_WaitGCReady : C2StepBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="S14_WaitGCReady"/> class.
        /// </summary>
        /// <param name="core"></param>
        /// <param name="parameters">The parameters.</param>
        public S14_WaitGCReady(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "14") => this.TimeOutMinutes = this.Configuration.GCWaitTimeOut;

        #region Methods

        protected override bool Finish()
        {
            this.RecordEndOfStepData();
            this.Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            this.Finish();
            this.TurnOffAllFans();
            // The message reports the minutes elapsed since the timer started beside the
            // configured limit, for example "GC Time Out 30.02 (30.00)".
            string str = string.Format("GC Time Out {0} ({1})", DateTime.Now.Subtract(this.TimerStartTime).TotalMinutes.ToString("N2"), this.Configuration.GCWaitTimeOut.ToString("N2"));
            this.SetError(str);
        }

        protected override void Tick()
        {
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1M2PreheatTemperature);

            if (this.Method.GCReadyWaitOption == GCReadyWaitOption.Step14)
            {
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(0);
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(25);

                // slowly ramp down second trap
                this.ControlHeater2(this.Method.Trap2M1M2Temperature - 10, 10, -3, 1);

                if (!this.IsGCReady())
                {
                    this.SetStatus(string.Format("Waiting for GC Ready {0}", this.Elapsed.TotalMinutes.ToString("N2")));
                    return;
                }

                // The wait is rounded to two decimals, so 4.567 minutes is stored as 4.57.
                this.SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(this.Elapsed.TotalMinutes, 2);
            }

            this.StopTimer();
        }

        #endregion
    }
}
