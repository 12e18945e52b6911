/*
 * Leak-checks the system by waiting 15 seconds for pressure to settle, taking one pressure
 * reading, and waiting until 30 seconds of Elapsed time. It passes only if the final reading lies
 * within 0.1 psia of that first reading.
 */
using Belrador.Common.Functions.Mathematics;
using Range = Belrador.Common.Functions.Mathematics.Range;
using Belrador.SL2.Models.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using System;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class SystemLeakCheck : DiagnosticsStepBase<PressureSensorResultEvent, PressureSensorResultEventArgs>
	{
		private double? _InitialPressure;

		private double _FinalPressure;

		private const double STABILIZE = 15.0;

		private const double LEAKCHECK = 15.0;

		public SystemLeakCheck(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "SystemLeakCheck")
		{
			_FinalPressure = 0.0;
		}

		protected override void GenerateResults()
		{
			_FinalPressure = PressureSensors.System.Value;
			// With an initial reading of 5.00 the range is 4.90 to 5.10, so 5.08 passes and 5.15
			// fails; without an initial reading both bounds are NaN.
			var val = new Range((_InitialPressure ?? double.NaN) - 0.1, (_InitialPressure ?? double.NaN) + 0.1);
			StatusTypes statusTypes = StatusTypes.Failed;
			if (val.ContainsValue(_FinalPressure, true))
			{
				statusTypes = StatusTypes.Passed;
			}
			string statusText = $"System Leak Check I: {(_InitialPressure.HasValue ? _InitialPressure.Value.ToString("N2") : "--")}psia F: {_FinalPressure.ToString("N2")}psia. Status: {statusTypes.ToString()}";
			var result = new PressureSensorResultEventArgs(statusTypes, PressureSensorTypes.System, statusText);
			AddResult(result);
		}

		/// <summary>
		/// Adds nothing of its own; the base Finish still runs GenerateResults.
		/// </summary>
		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override void Tick()
		{
			try
			{
				if (Elapsed.TotalSeconds < STABILIZE)
				{
					SetStatus($"System Stablizing {Elapsed.TotalSeconds.ToString("N0")} ({STABILIZE})");
					return;
				}
				// The initial pressure is taken once, on the first tick at or after the stabilize
				// period.
				if (!_InitialPressure.HasValue)
				{
					_InitialPressure = PressureSensors.System.Value;
				}
				// The 30-second limit equals STABILIZE plus LEAKCHECK; the status shows seconds
				// since stabilizing, for example 7 (15) at 22 s.
				if (Elapsed.TotalSeconds < 30.0)
				{
					SetStatus($"Leak Checking System {(Elapsed.TotalSeconds - STABILIZE).ToString("N0")} ({LEAKCHECK})");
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

		protected override bool Start()
		{
			return true;
		}
	}
}
