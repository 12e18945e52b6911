/*
 * Preheats Trap2 with the trap and loop valves off, keeping the focuser cooling toward its
 * trapping temperature and setting the M2 bulkhead desorb setpoint. Each Tick returns until Trap2
 * is within 10 of its preheat target. Example: target 200 with a reading of 185 waits (190 > 185),
 * while a reading of 191 stops the timer.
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
	internal sealed class S16_PreHeat_M2 : CtdStepBase
	{
		public S16_PreHeat_M2(CoreBase core, CtdParameters parameters) : base(core, parameters, "16")
		{
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();

			Valves.TurnOffAllValves();
			return base.Finish();
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = true;


			if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.Off, LoopValvePositions.Off)) return;

			Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
			Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
			Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
			Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2PreheatTemperature);

			// The result is ignored, so focuser cooling is driven but never holds the step.
			IsFocuserCooling(this.Method.Trap3TrappingTemperature);
			Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Method.BulkHead2DesorbTemperature);

			if (this.Method.Trap2PreheatTemperature - 10 > Instrument.Instrument7200.TemperatureZones.Trap2.Value)
			{
				SetStatus("Waiting for Preheat M2");
				return;
			}

			Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
			Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

			StopTimer();
		}
	}
}
