/*
 * Cools the M3 focuser to its focusing temperature and then holds a stabilization delay. If the
 * focusing temperature is above 30, it stops at once instead. Each Tick holds Trap1 and Trap2 and
 * returns while IsFocuserCooling reports true. After that, while elapsed minutes are at or below
 * Trap3StabilizationDuration, CryoTrap3 heater max is set to 0. After 15 minutes the timeout turns
 * off all cryo, and Finish also zeros CryoTrap2.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.SL2.Interfaces;


namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S15_CoolM3 : CtdStepBase
	{
		public S15_CoolM3(CoreBase core, CtdParameters parameters) : base(core, parameters, "15")
		{
			this.TimeOutMinutes = 15;
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();
			Valves.TurnOffAllValves();
			Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

			return base.Finish();
		}

		protected override void OnTimeOut()
		{
			base.OnTimeOut();

			Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = true;

			// Cooling not necessary
			if (this.Method.Trap3FocusingTemperature > 30d)
			{
				SetStatus("Skipping M3 Cooling");
				StopTimer();
				return;
			}


			ControlHeater1(this.Method.Trap1DesorbTemperature, 25, 2, 2);
			ControlHeater2(this.Method.Trap2M1M2Temperature, 25, 2, 2);

			if (IsFocuserCooling(this.Method.Trap3FocusingTemperature)) return;


			if (this.Elapsed.TotalMinutes <= this.Method.Trap3StabilizationDuration)
			{
				Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
				SetStatus(string.Format("M3 Cool Delay {0} ({1})", this.Elapsed.TotalMinutes.ToString("N2"), this.Method.Trap3StabilizationDuration));
			}
			else StopTimer();
		}
	}
}
