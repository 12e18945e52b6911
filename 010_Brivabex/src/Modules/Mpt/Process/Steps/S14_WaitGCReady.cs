/*
 * Holds the sequence until the GC reports ready when GCReadyWaitOption is Step14, keeping heaters
 * 1 and 2 at their desorb and M1M2 temperatures meanwhile; with any other option it stops on the
 * first tick. The wait is stored in minutes rounded to two decimals, so 3.456 becomes 3.46. The
 * timeout comes from GCWaitTimeOut, and on timeout the master cryo valve is closed and both cryo
 * trap heater limits are zeroed before the error is raised.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S14_WaitGCReady : MptStepBase
    {
        public S14_WaitGCReady(CoreBase core, MptParameters parameters) : base(core, parameters, "14")
        {
            TimeOutMinutes = Configuration.GCWaitTimeOut;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            Valves.MasterCryoValve = false;
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

            string msg = $"GC Wait Timeout {DateTime.Now.Subtract(TimerStartTime).TotalMinutes.ToString("N2")} ({Configuration.GCWaitTimeOut.ToString("N2")})";
            SetError(msg, true);
        }

        protected override void Tick()
        {
            if (Method.GCReadyWaitOption == GCReadyWaitOption.Step14)
            {
                Valves.MasterCryoValve = true;

                ControlHeater1(Method.Trap1DesorbTemperature);
                ControlHeater2(Method.Trap2M1M2Temperature);

                // Each tick before ready returns here, so GCWaitDurationInTotalMinutes is set only
                // once the GC is ready.
                if (!IsGCReady())
                {
                    SetStatus($"Waiting for GC Ready {Elapsed.TotalMinutes.ToString("N2")}");
                    return;
                }

                SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(Elapsed.TotalMinutes, 2);
            }

            StopTimer();
        }
    }
}
