/*
 * Exercises the loop select rotary valve, but only when the configuration reports Is7200WithLoop.
 * Tick commands up to five moves at least 5 seconds apart and stops once the count passes five.
 * GenerateResults then passes when the loop voltage is more than 0.07 below the reading taken at
 * Start. For any other configuration, Tick stops at once and no result is added.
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
	internal sealed class MoveLoop : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		int _Count;
		double _FinalVoltage;
		double _InitalVoltage;
		DateTime _LastMove;

		public MoveLoop(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "MoveLoop")
		{
		}

		protected override void GenerateResults()
		{
			if (this.Configuration.E7200Value != E7200Types.Is7200WithLoop)
				return;

			var status = StatusTypes.Failed;
			_FinalVoltage = this.VoltageSensors.Loop.Value;
			// Example: 2.50 at Start and 2.40 at the end passes because 2.40 < 2.43.
			if (_FinalVoltage < _InitalVoltage - 0.07)
				status = StatusTypes.Passed;

			string message = string.Format("Loop Select Valve Movement I: {1}v, F: {2}v. Status: {0}", status.ToString(), _InitalVoltage.ToString("N2"), _FinalVoltage.ToString("N2"));
			RotaryValveResultEventArgs result = new RotaryValveResultEventArgs(status, RotaryValveTypes.Loop, message);
			this.AddResult(result);
		}

		protected override bool Start()
		{
			_Count = 1;
			_InitalVoltage = this.VoltageSensors.Loop.Value;
			// Starting the clock here makes the first move wait more than 5 seconds after Start.
			_LastMove = DateTime.Now;
			return true;
		}

		protected override void Tick()
		{
			try
			{
				if (this.Configuration.E7200Value == E7200Types.Is7200WithLoop)
				{
					var since = DateTime.Now.Subtract(_LastMove);
					// _Count runs from 1 to 5 for the moves. After the fifth move it is 6, neither
					// branch matches, and the next tick stops the step.
					if (_Count <= 5 && since.TotalSeconds > 5)
					{
						this.SetStatus(string.Format("Moving Loop Select Valve {0} ({1})", _Count, 5));
						this.Instrument.Instrument7200.RotaryValveController.MoveValve(RotaryValveTypes.Loop, 6000);
						_LastMove = DateTime.Now;
						_Count++;
						return;
					}
					else if (_Count <= 5 && since.TotalSeconds <= 5)
					{
						this.SetStatus(string.Format("Waiting Loop Select Voltage: {0}", this.VoltageSensors.Loop.Value.ToString()));
						return;
					}
				}

				this.StopTimer();
			}
			catch (Exception ex)
			{
				SetError(ex.Message, true);
			}
		}
	}
}
