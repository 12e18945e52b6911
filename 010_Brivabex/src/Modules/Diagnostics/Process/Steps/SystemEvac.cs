/*
 * Checks evacuation by setting the eight-port valve to Reservoir and watching system pressure.
 * Tick takes the first reading once the valves are in place and keeps going for ten seconds of
 * Elapsed time. GenerateResults then publishes the same outcome for both the evac control valve
 * and the pump isolation valve.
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
	internal sealed class SystemEvac : DiagnosticsStepBase<ValveResultEvent, ValveResultEventArgs>
	{
		private double _FinalPressure;

		private double? _InitialPressure;

		public SystemEvac(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "SystemEvac")
		{
			_FinalPressure = 0.0;
		}

		protected override void GenerateResults()
		{
			_FinalPressure = PressureSensors.System.Value;
			StatusTypes statusTypes = StatusTypes.Failed;
			// Needs a fall of more than 0.1 psia, so 14.70 to 14.55 passes; with no initial
			// reading, the lifted comparison is false and the step fails.
			if (_FinalPressure < _InitialPressure - 0.1)
			{
				statusTypes = StatusTypes.Passed;
			}
			string statusText = $"System Evac I: {(_InitialPressure.HasValue ? _InitialPressure.Value.ToString("N2") : "--")}psia F: {_FinalPressure.ToString("N2")}psia. Status: {statusTypes.ToString()}";
			var result = new ValveResultEventArgs(statusTypes, ValveTypes.EvacControlValve, statusText);
			var result1 = new ValveResultEventArgs(statusTypes, ValveTypes.PumpIsoValve, statusText);
			AddResult(result);
			AddResult(result1);
		}

		protected override bool Start()
		{
			return true;
		}

		protected override void Tick()
		{
			if (SetValvesAndGetSuccess(EightPortValvePositions.Reservoir, TrapValvePositions.M1M2, LoopValvePositions.Inline))
			{
				// The initial pressure is read only once, on the first tick after the valves
				// succeed.
				if (!_InitialPressure.HasValue)
				{
					_InitialPressure = PressureSensors.System.Value;
				}
				if (Elapsed.TotalSeconds < 10.0)
				{
					SetStatus("Evacuating System");
				}
				else
				{
					StopTimer();
				}
			}
		}
	}
}
