/*
 * Asks the operator to confirm the loop select LED on instruments configured with a loop valve. On
 * other instruments Tick stops the timer at once and GenerateResults adds no result.
 */
using System;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class LoopLED : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		public LoopLED(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "LoopLED")
		{
		}

		protected override void GenerateResults()
		{
			if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
			{
				StatusTypes statusTypes = StatusTypes.Failed;
				// Passed depends only on the base step's IsSkipped flag; otherwise the result is
				// Failed.
				if (base.IsSkipped)
				{
					statusTypes = StatusTypes.Passed;
				}
				string arg = "Loop Select LED Status";
				string statusText = string.Format("{0}: {1}", arg, statusTypes.ToString());
				var result = new RotaryValveResultEventArgs(statusTypes, RotaryValveTypes.Loop, statusText);
				AddResult(result);
			}
		}

		protected override void Tick()
		{
			try
			{
				// The valve is set and the prompt shown again on every tick; this branch never
				// stops the timer itself.
				if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
				{
					base.Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Loop);
					SetStatus("Please verify that Loop Select LED is visible and click continue.");
				}
				else
				{
					SetStatus("Loop Valve not installed... Skipping.");
					StopTimer();
				}
			}
			catch (Exception ex)
			{
				// Any controller error is passed to SetError with its message.
				SetError(ex.Message, true);
			}
		}
	}
}
