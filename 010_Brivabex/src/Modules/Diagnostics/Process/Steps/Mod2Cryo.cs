/*
 * Mirrors the first-trap cryo check for the second trap. Start records the Trap2 temperature. Tick
 * sets the same valve positions and drives CryoTrap2's heater-max control while Trap2 is above
 * -30, then sets the control to 0 and stops the timer. GenerateResults passes when Trap2 ends more
 * than 20 degrees below its start.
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
	internal sealed class Mod2Cryo : DiagnosticsStepBase<CryoResultEvent, CryoResultEventArgs>
	{
		double _Final;
		double? _Initial;
		double _Setpoint = -30;

		public Mod2Cryo(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "Mod2Cryo")
		{
			_Final = 0;
		}

		protected override void GenerateResults()
		{
			_Final = this.Instrument.Instrument7200.TemperatureZones.Trap2.Value;

			var status = StatusTypes.Failed;
			// Example: 22 at the start and -31 at the end passes because -31 < 2.
			if (_Final < _Initial - 20)
				status = StatusTypes.Passed;

			string message = string.Format("Mod2 Status I: {1}C F: {2}C. Status: {0}", status.ToString(), _Initial.Value.ToString("N0"), _Final.ToString("N0"));
			CryoResultEventArgs result = new CryoResultEventArgs(status, CryoTypes.Cryo2, message);
			this.AddResult(result);
		}

		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override bool Start()
		{
			_Initial = this.Instrument.Instrument7200.TemperatureZones.Trap2.Value;
			return true;
		}

		protected override void Tick()
		{
			if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline))
				return;
			
			// Heater-max is written again on every tick while Trap2 stays above -30. Reaching -30
			// or below ends the step, so the final reading can already be under the setpoint.
			if (this.Instrument.Instrument7200.TemperatureZones.Trap2.Value > _Setpoint)
			{
				this.SetStatus(string.Format("Cooling Mod 2 {0}({1})", this.Instrument.Instrument7200.TemperatureZones.Trap2.Value.ToString("N0"), -30));
				this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0xFF);
			}
			else
			{
				this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
				this.StopTimer();
			}
		}
	}
}
