/*
 * Waits for the GC to report ready, but only when the method's wait option is Step14; with any
 * other option the first tick stops the timer. While waiting it keeps Trap1 unheated at setpoint
 * 25, Trap2 on the setpoint used at the end of the M1-to-M2 transfer, and the M1 bulkhead at its
 * M2-preheat temperature. When the GC is ready it stores the wait time in minutes on the sequence
 * item.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;
using System.Runtime;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S14A_WaitGCReady : CtsStepBase
    {
        public S14A_WaitGCReady(CoreBase core, CtsParameters parameters) : base(core, parameters, "14A")
        {
            GroupId = "14";
            // The timeout in minutes comes from configuration rather than the method.
            TimeOutMinutes = Configuration.GCWaitTimeOut;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            QAQCModel.ZoneTemperature.M2Setpoint = (int)Method.Trap2M1M2Temperature;

            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            Finish();
            // After Finish, both cryo-trap heater outputs are set to 0. The error compares minutes
            // since the timer started against the configured limit.
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

            string e = $"GC Time Out {DateTime.Now.Subtract(TimerStartTime).TotalMinutes.ToString("N2")} ({Configuration.GCWaitTimeOut.ToString("N2")})";
            SetError(e, true);
        }

        protected override void Tick()
        {
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1M2PreheatTemperature);

            if (Method.GCReadyWaitOption == Infrastructure.Enums.GCReadyWaitOption.Step14)
            {
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(25);
                ControlHeater2(Method.Trap2M1M2Temperature - 10, 10, -3, 1);

                if (!IsGCReady())
                {
                    SetStatus($"Waiting for GC Ready {Elapsed.TotalMinutes.ToString("N2")}");
                    return;
                }

                // Rounded to two decimals, so 3.456 minutes is stored as 3.46.
                SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(Elapsed.TotalMinutes,2);
            }

            StopTimer();
        }
    }
}
