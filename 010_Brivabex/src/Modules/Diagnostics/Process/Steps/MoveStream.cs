/*
 * Exercises the stream select rotary valve with no configuration check. Start reads the stream
 * voltage and starts the move clock. Tick issues five moves spaced more than 5 seconds apart,
 * reports the live voltage while waiting, and then stops the timer. GenerateResults passes if the
 * stream voltage ended more than 0.07 below the Start reading.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using System;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class MoveStream : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		int _Count;
		double _FinalVoltage;
		double _InitalVoltage;
		DateTime _LastMove;

		public MoveStream(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "MoveStream")
		{
		}

		protected override void GenerateResults()
		{
			var status = StatusTypes.Failed;
			_FinalVoltage = this.VoltageSensors.Stream.Value;
			// Example: a Start reading of 3.10 needs a final reading below 3.03 to pass. A rise or
			// no change fails.
			if (_FinalVoltage < _InitalVoltage - 0.07)
				status = StatusTypes.Passed;

			string message = string.Format("Stream Select Valve Movement I: {1}v, F: {2}v. Status: {0}", status.ToString(), _InitalVoltage.ToString("N2"), _FinalVoltage.ToString("N2"));
			RotaryValveResultEventArgs result = new RotaryValveResultEventArgs(status, RotaryValveTypes.Stream, message);
			this.AddResult(result);
		}

		protected override bool Start()
		{
			_Count = 1;
			_InitalVoltage = this.VoltageSensors.Stream.Value;
			_LastMove = DateTime.Now;
			return true;
		}

		protected override void Tick()
		{
			try
			{
				var since = DateTime.Now.Subtract(_LastMove);
				if (_Count <= 5 && since.TotalSeconds > 5)
				{
					// The status shows the move number against the fixed total of 5 that the count
					// checks use.
					this.SetStatus(string.Format("Moving Stream Select Valve {0} ({1})", _Count, 5));
					this.Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Stream, 6000);
					_LastMove = DateTime.Now;
					_Count++;
					return;
				}
				else if (_Count <= 5 && since.TotalSeconds <= 5)
				{
					this.SetStatus(string.Format("Waiting Stream Select Voltage: {0}", this.VoltageSensors.Stream.Value.ToString()));
					return;
				}

				// With _Count past 5, the wait branch no longer applies, so the step can end less
				// than 5 seconds after the fifth move.
				this.StopTimer();
			}
			catch (Exception ex)
			{
				// Any exception during a tick, including one from MoveValve, goes to SetError with
				// its message and the flag set to true.
				SetError(ex.Message, true);
			}
		}
	}
}
