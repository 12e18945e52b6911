/*
 * Selects the stream position on the rotary valve and asks the operator to confirm its LED,
 * reporting a Stream result when the step finishes.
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
	internal sealed class StreamLED : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		public StreamLED(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "StreamLED")
		{
		}

		protected override void GenerateResults()
		{
			StatusTypes statusTypes = StatusTypes.Failed;
			// The outcome rests only on the base IsSkipped flag: Passed when it is set, Failed
			// otherwise.
			if (base.IsSkipped)
			{
				statusTypes = StatusTypes.Passed;
			}
			string arg = "Stream Select LED Status";
			string statusText = $"{arg}: {statusTypes.ToString()}";
			var result = new RotaryValveResultEventArgs(statusTypes, RotaryValveTypes.Stream, statusText);
			AddResult(result);
		}

		protected override void Tick()
		{
			try
			{
				// Tick never calls StopTimer, so the valve command and the prompt repeat on every
				// tick.
				base.Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Stream);
				SetStatus("Please verify that Stream Select LED is visible and click continue.");
			}
			catch (Exception ex)
			{
				// Controller errors go to SetError with the exception message.
				SetError(ex.Message, true);
			}
		}
	}
}
