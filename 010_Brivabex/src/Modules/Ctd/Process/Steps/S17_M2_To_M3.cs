/*
 * Desorbs M2 into M3 for Trap2DesorbDuration minutes, with the trap valve at M2M3, Trap2 heating
 * and the GC split valve open. Start resets the recorded M3 temperature range. It publishes the
 * starting CryoTrap3 reading through M3ChangedEvent when an event aggregator is present. Finish
 * keeps the split valve open when extended split is enabled and otherwise turns off unicard Six.
 * In both cases it then turns off Five and Four.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;


namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S17_M2_To_M3 : CtdStepBase
	{
		public S17_M2_To_M3(CoreBase core, CtdParameters parameters) : base(core, parameters, "17")
		{
			// The timeout is the desorb duration plus 5 minutes, rounded, with a floor of 5.
			// Duration 3 gives 8, and duration -2 gives 3, which is raised to 5.
			this.TimeOutMinutes = Math.Round(this.Method.Trap2DesorbDuration + 5, 2);
			if (this.TimeOutMinutes < 5) this.TimeOutMinutes = 5;
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();

			if (this.Method.IsExtendedGCSplitValveEnabled)
			{
				Valves.GCSplitValve = true;
				Valves.EvacReservoir = false;
			}
			else
			{
				Valves.TurnOffValves(UnicardTypes.Six);
			}

			Valves.TurnOffValves(UnicardTypes.Five);
			Valves.TurnOffValves(UnicardTypes.Four);

			return base.Finish();
		}

		protected override bool Start()
		{
			Parameters.ResetM3TempatureDefaults();
			// Warmest is seeded with the current CryoTrap3 reading and coldest with 50.
			Parameters.SetM3WarmestTemperature(Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value);
			Parameters.SetM3ColdestTemperature(50);
			if (EventAggregator != null)
				EventAggregator.GetEvent<M3ChangedEvent>().Publish(new M3ChangedEventArgs(Parameters.M3WarmestTemperature, "Start", null));

			return base.Start();
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = true;

			if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.M2M3, LoopValvePositions.Off)) return;
			Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
			Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
			IsFocuserCooling(this.Method.Trap3TrappingTemperature);

			// Cryo-free methods use 191 as the Trap2 heater max and others use 255; the setpoint
			// is the same in both cases.
			if (this.Method.IsDowCryoFree)
			{
				Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(191);
				Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2DesorbTemperature);
			}
			else
			{
				Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
				Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2DesorbTemperature);
			}
			// default
			Valves.GCSplitValve = true;

			if (this.Elapsed.TotalMinutes < this.Method.Trap2DesorbDuration)
			{
				SetStatusByMinutes("M2 to M3 Transfer", this.Elapsed.TotalMinutes, this.Method.Trap2DesorbDuration);
			}
			else
			{
				Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
				StopTimer();
			}
		}
	}

}
