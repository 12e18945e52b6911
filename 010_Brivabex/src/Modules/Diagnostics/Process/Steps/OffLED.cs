/*
 * Sets the rotary valve to its off position, asks the operator to confirm that every LED is off,
 * and then reports an Off result for the rotary valve.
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
	internal sealed class OffLED : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		public OffLED(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "OffLED")
		{
		}

		protected override void GenerateResults()
		{
			StatusTypes statusTypes = StatusTypes.Failed;
			// Passed comes only from the base IsSkipped flag; any other finish reports Failed.
			if (base.IsSkipped)
			{
				statusTypes = StatusTypes.Passed;
			}
			string arg = "Off LED Status";
			string statusText = string.Format("{0}: {1}", arg, statusTypes.ToString());
			var result = new RotaryValveResultEventArgs(statusTypes, RotaryValveTypes.Off, statusText);
			AddResult(result);
		}

		protected override void Tick()
		{
			try
			{
				// Repeated on every tick while the prompt is shown; the step does not stop its own
				// timer.
				base.Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Off);
				SetStatus("Please verify that all LEDs are off and click continue.");
			}
			catch (Exception ex)
			{
				SetError(ex.Message, true);
			}
		}
	}
}
