/*
 * Checks that the second trap heats. Start records the Trap2 temperature and Tick sets the valves.
 * On each tick below 75, Tick writes Trap2's heater-max and a 75 setpoint. Once the reading
 * reaches 75, it lowers the setpoint to 30 and stops the timer. GenerateResults passes only if
 * Trap2 ends more than 20 degrees above its start.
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
	internal sealed class Mod2Heater : DiagnosticsStepBase<HeaterResultEvent, HeaterResultEventArgs>
	{
		double _Final;
		double? _Initial;
		double _Setpoint = 75;

		public Mod2Heater(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "Mod2Heater")
		{
			_Final = 0;
		}

		protected override void GenerateResults()
		{
			_Final = this.Instrument.Instrument7200.TemperatureZones.Trap2.Value;

			var status = StatusTypes.Failed;
			// Example: 30 at the start and 78 at the end passes, since 78 > 50. A start of 60
			// would need a final reading above 80, which is higher than the 75 stop point.
			if (_Final > _Initial + 20)
				status = StatusTypes.Passed;

			string message = string.Format("Mod2 Status I: {1}C F: {2}C. Status: {0}", status.ToString(), _Initial.Value.ToString("N0"), _Final.ToString("N0"));
			HeaterResultEventArgs result = new HeaterResultEventArgs(status, HeaterTypes.Mod2, message);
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
			
			if (this.Instrument.Instrument7200.TemperatureZones.Trap2.Value < _Setpoint)
			{
				this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(0x7F);
				Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(_Setpoint);
				this.SetStatus(string.Format("Heating Mod 2 {0}({1})", this.Instrument.Instrument7200.TemperatureZones.Trap2.Value.ToString("N0"), _Setpoint));
			}
			else
			{
				// Only the setpoint is changed here. The heater-max value written while heating is
				// left as it was.
				this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(30);
				this.StopTimer();
			}
		}
	}
}
