/*
 * Runs a reservoir evacuation check. Start notes whether reservoir pressure is already above the
 * configured cutoff. Tick sets the valves, records a starting pressure and keeps the evacuation
 * valve open until its stop rule is met, then closes the valve and stops the timer.
 * GenerateResults passes the step only if the final reservoir pressure is more than 0.1 below that
 * starting reading.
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
	internal sealed class EvacReservoir : DiagnosticsStepBase<ValveResultEvent, ValveResultEventArgs>
	{
		bool _EvacRes;
		double _FinalPressure;
		/// <summary>
		/// This stays null until the first Tick that finds the valves set, so the baseline is taken
		/// in the test valve state and not at Start.
		/// </summary>
		double? _InitialPressure;
		
		public EvacReservoir(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "EvacReservoir")
		{
			_FinalPressure = 0;
		}
		protected override void GenerateResults()
		{
			_FinalPressure = this.PressureSensors.Reservoir.Value;

			var status = StatusTypes.Failed;
			// Example: an initial 14.70 and a final 14.55 pass because 14.55 < 14.60. A null
			// initial makes the lifted comparison false, so the status stays Failed.
			if (_FinalPressure < _InitialPressure - 0.1)
				status = StatusTypes.Passed;

			string message = string.Format("Evac Reservoir Status I: {1}psia F: {2}psia. Status: {0}", status.ToString(), _InitialPressure.HasValue ? _InitialPressure.Value.ToString("N2") : "--", _FinalPressure.ToString("N2"));
			ValveResultEventArgs result = new ValveResultEventArgs(status, ValveTypes.EvacReservoir, message);
			this.AddResult(result);
		}

		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override bool Start()
		{
			if (PressureSensors.Reservoir.Value > this.Parameters.Configuration.ReservoirCutoff)
				_EvacRes = true;

			return true;
		}

		protected override void Tick()
		{
			if (!this.SetValvesAndGetSuccess(EightPortValvePositions.One, TrapValvePositions.M1M2, LoopValvePositions.Inline))
				return;
			
			if (!_InitialPressure.HasValue)
				_InitialPressure = this.PressureSensors.Reservoir.Value;

			// If pressure was above the cutoff at Start, evacuation runs until pressure falls to
			// the cutoff. Otherwise it runs for a fixed 10 seconds of step time.
			if (_EvacRes && PressureSensors.Reservoir.Value > this.Parameters.Configuration.ReservoirCutoff)
			{
				this.Valves.EvacReservoir = true;
				SetStatus("Evacuating Reservoir");
			}
			else if (!_EvacRes && this.Elapsed.TotalSeconds < 10)
			{
				this.Valves.EvacReservoir = true;
				SetStatus("Evacuating Reservoir");
			}
			else
			{
				this.Valves.EvacReservoir = false;
				this.StopTimer();
			}
		}
	}
}
