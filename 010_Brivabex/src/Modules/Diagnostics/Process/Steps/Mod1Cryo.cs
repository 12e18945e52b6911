/*
 * Checks that the first cryo trap cools. Start records the Trap1 temperature. Tick sets the valves
 * and drives the CryoTrap1 heater-max control until Trap1 reaches -30, then clears that control
 * and stops the timer. GenerateResults passes only when the final Trap1 reading is more than 20
 * degrees below the starting one.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class Mod1Cryo : DiagnosticsStepBase<CryoResultEvent, CryoResultEventArgs>
	{
		double _Final;
		double? _Initial;
		double _Setpoint = -30;

		public Mod1Cryo(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "Mod1Cryo")
		{
			_Final = 0;
		}

		protected override void GenerateResults()
		{
			_Final = this.Instrument.Instrument7200.TemperatureZones.Trap1.Value;

			var status = StatusTypes.Failed;
			// Example: starting at 25 and ending at -5 passes, since -5 < 5. Ending at 6 fails.
			if (_Final < _Initial - 20)
				status = StatusTypes.Passed;

			string message = string.Format("Mod1 Status I: {1}C F: {2}C. Status: {0}", status.ToString(), _Initial.Value.ToString("N0"), _Final.ToString("N0"));
			CryoResultEventArgs result = new CryoResultEventArgs(status, CryoTypes.Cryo1, message);
			this.AddResult(result);
		}

		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override bool Start()
		{
			// The starting value is read before Tick has set any valves, unlike EvacReservoir,
			// which waits for the valves first.
			_Initial = this.Instrument.Instrument7200.TemperatureZones.Trap1.Value;
			return true;
		}

		protected override void Tick()
		{
			if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline))
				return;
			
			if (this.Instrument.Instrument7200.TemperatureZones.Trap1.Value > _Setpoint)
			{
				// The target shown in parentheses is the literal -30 and is not read from
				// _Setpoint.
				this.SetStatus(string.Format("Cooling Mod 1 {0}({1})", this.Instrument.Instrument7200.TemperatureZones.Trap1.Value.ToString("N0"), -30));
				this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0xFF);
			}
			else
			{
				this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0x00);
				this.StopTimer();
			}
		}
	}
}
