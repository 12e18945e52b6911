/*
 * Selects the trap position on the rotary valve and asks the operator to confirm its LED,
 * reporting a Trap result when the step finishes.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using System;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class TrapLED : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		public TrapLED(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "TrapLED")
		{
		}

		protected override void GenerateResults()
		{
			StatusTypes statusTypes = StatusTypes.Failed;
			// Passed only when the base IsSkipped flag is set; otherwise Failed.
			if (base.IsSkipped)
			{
				statusTypes = StatusTypes.Passed;
			}
			string arg = "Trap Select LED Status";
			string statusText = string.Format("{0}: {1}", arg, statusTypes.ToString());
			var result = new RotaryValveResultEventArgs(statusTypes, RotaryValveTypes.Trap, statusText);
			AddResult(result);
		}

		protected override void Tick()
		{
			try
			{
				// Tick never stops the timer, so this command and the prompt repeat on each tick.
				base.Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Trap);
				SetStatus("Please verify that Trap Select LED is visible and click continue.");
			}
			catch (Exception ex)
			{
				// Controller errors reach SetError with the exception message.
				SetError(ex.Message, true);
			}
		}
	}
}
