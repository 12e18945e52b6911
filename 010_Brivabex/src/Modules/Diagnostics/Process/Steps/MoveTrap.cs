/*
 * Tests the trap select valve by moving it five times and checking that the trap voltage sensor
 * reading dropped. Start records the starting voltage and time, Tick paces the moves, and
 * GenerateResults compares the voltages and publishes the outcome.
 */
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using System;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class MoveTrap : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		private int _Count;

		private double _FinalVoltage;

		private double _InitalVoltage;

		private DateTime _LastMove;

		public MoveTrap(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "MoveTrap")
		{
		}

		protected override void GenerateResults()
		{
			StatusTypes statusTypes = StatusTypes.Failed;
			_FinalVoltage = VoltageSensors.Trap.Value;
			// Needs a drop of more than 0.07 V: 1.50 to 1.42 passes, while 1.50 to 1.44 fails.
			if (_FinalVoltage < _InitalVoltage - 0.07)
			{
				statusTypes = StatusTypes.Passed;
			}
			string statusText = $"Trap Select Valve Movement I: {_InitalVoltage.ToString("N2")}v, F: {_FinalVoltage.ToString("N2")}v. Status: {statusTypes.ToString()}";
			var result = new RotaryValveResultEventArgs(statusTypes, RotaryValveTypes.Trap, statusText);
			AddResult(result);
		}

		protected override bool Start()
		{
			// _Count numbers the next move, from 1 to 5; setting _LastMove here makes the first
			// move wait about five seconds.
			_Count = 1;
			_InitalVoltage = VoltageSensors.Trap.Value;
			_LastMove = DateTime.Now;
			return true;
		}

		protected override void Tick()
		{
			try
			{
				double val = DateTime.Now.Subtract(_LastMove).TotalSeconds;
				// Moves happen at most once every five seconds; once _Count reaches 6, the next
				// tick falls through to StopTimer.
				if (_Count <= 5 && val > 5.0)
				{
					SetStatus($"Moving Trap Select Valve {_Count} ({5})");
					base.Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Trap, 6000);
					_LastMove = DateTime.Now;
					_Count++;
				}
				else if (_Count <= 5 && val < 5.0)
				{
					SetStatus($"Waiting Trap Select Voltage: {VoltageSensors.Trap.Value}");
				}
				else
				{
					StopTimer();
				}
			}
			catch (Exception ex)
			{
				SetError(ex.Message, true);
			}
		}
	}
}
