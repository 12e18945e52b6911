/*
 * Waits for the GC to report ready when the method selects Step14 for that wait, holding Trap1 and
 * Trap2 at their desorb and M1M2 temperatures meanwhile. The timeout comes from the configured
 * GCWaitTimeOut. On timeout the master cryo valve and both cryo trap heaters are shut off, and an
 * error reports actual against allowed minutes. When the GC is ready, the wait time is stored on
 * the sequence item, rounded to two decimals. With any other wait option, Tick stops the timer on
 * its first call.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;


namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S14_WaitGCReady : CtdStepBase
	{
		public S14_WaitGCReady(CoreBase core, CtdParameters parameters) : base(core, parameters, "14")
		{
			this.TimeOutMinutes = this.Configuration.GCWaitTimeOut;
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();
			Valves.TurnOffAllValves();			
			return base.Finish();
		}

		protected override void OnTimeOut()
		{
			base.OnTimeOut();

			Valves.MasterCryoValve = false;
			Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
			Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

			string e = string.Format("GC Wait Timeout {0} ({1})",
					DateTime.Now.Subtract(TimerStartTime).TotalMinutes.ToString("N2"), // actual
					this.Configuration.GCWaitTimeOut.ToString("N2")); // max

			SetError(e, true);
		}

		protected override void Tick()
		{
			if (this.Method.GCReadyWaitOption == GCReadyWaitOption.Step14)
			{
				Valves.MasterCryoValve = true;
				ControlHeater1(this.Method.Trap1DesorbTemperature, 25, 2, 2);
				ControlHeater2(this.Method.Trap2M1M2Temperature, 25, 2, 2);

				if (!IsGCReady())
				{
					SetStatus(string.Format("Waiting for GC Ready {0}", this.Elapsed.TotalMinutes.ToString("N2")));
					return;
				}

				SequenceItem.GCWaitDurationInTotalMinutes = Math.Round(this.Elapsed.TotalMinutes, 2);
			}
			StopTimer();
		}
	}
}
