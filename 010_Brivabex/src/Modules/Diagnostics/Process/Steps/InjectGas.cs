/*
 * Checks the inject-gas valve by its effect on the CryoTrap3 temperature zone. Start records the
 * temperature, Tick sets the valves and holds the inject-gas valve open for one minute, and
 * Finish, through GenerateResults, compares the final reading and publishes a valve result.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using Belrador.SL2.Models.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class InjectGas : DiagnosticsStepBase<ValveResultEvent, ValveResultEventArgs>
	{
		private double _Final;

		private double? _Initial;

		public InjectGas(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "InjectGas")
		{
		}

		protected override void GenerateResults()
		{
			_Final = base.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value;
			StatusTypes statusTypes = StatusTypes.Failed;
			// Passes only on a rise of more than 20: a change from 25 to 46 passes, while 25 to 45
			// fails.
			if (_Final > _Initial + 20)
			{
				statusTypes = StatusTypes.Passed;
			}
			string statusText = $"Inject Gas Status I: {_Initial.Value.ToString("N0")}C F: {_Final.ToString("N0")}C. Status: {statusTypes.ToString()}";
			var result = new ValveResultEventArgs(statusTypes, ValveTypes.InjectGas, statusText);
			AddResult(result);
		}

		protected override bool Start()
		{
			_Initial = base.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value;
			return true;
		}

		protected override void Tick()
		{
			// Nothing happens until the valves report their positions, so this call is retried on
			// every tick.
			if (SetValvesAndGetSuccess(EightPortValvePositions.Trap, TrapValvePositions.M1M2, LoopValvePositions.Inline))
			{
				if (base.Elapsed.TotalMinutes < 1.0)
				{
					Valves.InjectGas = true;
					string text = Elapsed.TotalMinutes.ToString("N2");
					double num = 1.0;
					SetStatus($"Testing Inject Gas {text} ({num})");
				}
				else
				{
					// After one minute the valve is closed before the timer is stopped.
					Valves.InjectGas = false;
					StopTimer();
				}
			}
		}
	}
}
