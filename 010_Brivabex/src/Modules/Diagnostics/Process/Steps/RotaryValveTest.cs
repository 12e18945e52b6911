/*
 * Drives one rotary valve to a given position and checks that the controller reports it there. The
 * caller supplies the valve type and a TPosition value, which also serves as the step description.
 * Tick casts that value to the trap or loop position enum to set the valves. GenerateResults
 * compares position names and builds the result. It publishes the result on a position event typed
 * by TPosition and adds it to Parameters.Results.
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
using Prism.Events;
using System;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class RotaryValveTest<TEvent, TEventArgs, TPosition> : DiagnosticsStepBase<TEvent, TEventArgs>
		where TEvent : PubSubEvent<TEventArgs>, new()
		where TEventArgs : EventArgs, new()
	{
		double _FinalVoltage;
		double _InitalVoltage;
		RotaryValveTypes _RotaryValveType;
		TPosition _TPosition;

		public RotaryValveTest(CoreBase core, ProcessParameters parameters, RotaryValveTypes rotaryValveType, TPosition position)
			: base(core, parameters, "")
		{
			_RotaryValveType = rotaryValveType;
			_TPosition = position;
			this.Description = _TPosition.ToString();
		}

		protected override void GenerateResults()
		{
			var status = StatusTypes.Failed;
			_FinalVoltage = this.VoltageSensors.GetPositionVoltage(_RotaryValveType);
			if (_RotaryValveType == RotaryValveTypes.Trap)
			{
				// Matching is by name, so TPosition's member names must equal the controller's.
				// Only the Trap and Loop branches can set Passed, so any other valve type is
				// reported Failed.
				if (this.Instrument.Instrument7200.RotaryValveController.TrapValvePosition.ToString() == _TPosition.ToString())
					status = StatusTypes.Passed;
			}
			else if (_RotaryValveType == RotaryValveTypes.Loop)
			{
				if (this.Instrument.Instrument7200.RotaryValveController.LoopValvePosition.ToString() == _TPosition.ToString())
					status = StatusTypes.Passed;
			}

			string message = string.Format("Valve Movement I: {1}v, F: {2}v. Status: {0}", status.ToString(), _InitalVoltage.ToString("N2"), _FinalVoltage.ToString("N2"));
			RotaryValvePositionResultEventArgs<TPosition> result = new RotaryValvePositionResultEventArgs<TPosition>(status, _RotaryValveType, _TPosition, message);
			this.EventAggregator.GetEvent<RotaryValvePositionResultEvent<TPosition>>().Publish(result);

			this.Parameters.Results.Add(result);
		}

		protected override void Tick()
		{
			if (_RotaryValveType == RotaryValveTypes.Trap)
			{
				// Convert.ToInt32 followed by the enum cast requires TPosition to be convertible,
				// with the same numeric values as TrapValvePositions. The loop branch needs the
				// same for LoopValvePositions.
				if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, (TrapValvePositions)Convert.ToInt32(_TPosition), LoopValvePositions.Inline))
					return;
			}
			else if (_RotaryValveType == RotaryValveTypes.Loop)
			{
				if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, (LoopValvePositions)Convert.ToInt32(_TPosition)))
					return;
			}
			else
			{
				if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline))
					return;
			}

			this.StopTimer();
		}

		protected override bool Start()
		{
			// The starting voltage always comes from the trap sensor, while the final one uses the
			// sensor for _RotaryValveType. Both voltages appear only in the message and do not
			// decide the status.
			_InitalVoltage = this.VoltageSensors.Trap.Value;
			return true;
		}
	}
}
