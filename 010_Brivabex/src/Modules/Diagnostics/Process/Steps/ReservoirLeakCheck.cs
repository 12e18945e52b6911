/*
 * Runs a timed reservoir leak check and sets no valves itself. Tick waits STABILIZE seconds of
 * step time and takes the baseline pressure on the first tick after that. It then waits a further
 * LEAKCHECK seconds and stops the timer. GenerateResults passes when the final reservoir pressure
 * lies within 0.1 either side of the baseline. With both constants at 15, the step runs about 30
 * seconds.
 */
using Belrador.Common.Functions.Mathematics;
using Range = Belrador.Common.Functions.Mathematics.Range;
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
	internal sealed class ReservoirLeakCheck : DiagnosticsStepBase<PressureSensorResultEvent, PressureSensorResultEventArgs>
	{
		/// <summary>
		/// This stays null until the stabilizing period ends, so early readings never become the
		/// baseline.
		/// </summary>
		double? _InitialPressure;
		double _FinalPressure;
        const double STABILIZE = 15;
        const double LEAKCHECK = 15;

		public ReservoirLeakCheck(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "ReservoirLeakCheck")
		{
			_FinalPressure = 0;
		}

		protected override void GenerateResults()
		{
			_FinalPressure = this.PressureSensors.Reservoir.Value;

			// Example: a baseline of 14.70 gives bounds of 14.60 and 14.80, so a final 14.65
			// passes and 14.55 fails. A null baseline turns both bounds into NaN.
			Range range = new Range((_InitialPressure ?? double.NaN) - 0.1, (_InitialPressure ?? double.NaN) + 0.1);
			StatusTypes status = StatusTypes.Failed;
			if (range.ContainsValue(_FinalPressure, true))
				status = StatusTypes.Passed;

			string message = string.Format("Reservoir Leak Check I: {1}psia F: {2}psia. Status: {0}", status.ToString(), _InitialPressure.HasValue ? _InitialPressure.Value.ToString("N2") : "--", _FinalPressure.ToString("N2"));
			PressureSensorResultEventArgs result = new PressureSensorResultEventArgs(status, PressureSensorTypes.Reservoir, message);
			this.AddResult(result);
		}

		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override void Tick()
		{
            try
            {
                if (this.Elapsed.TotalSeconds < STABILIZE)
                {
                    this.SetStatus(String.Format("Reservoir Stablizing {0} ({1})", this.Elapsed.TotalSeconds.ToString("N0"), STABILIZE));
                    return;
                }

                if (!_InitialPressure.HasValue)
                    _InitialPressure = PressureSensors.Reservoir.Value;
                
                if (this.Elapsed.TotalSeconds < (STABILIZE + LEAKCHECK))
                {
                    // The displayed count is the number of seconds since the leak check phase
                    // began. For example, 22 seconds elapsed shows 7 of 15.
                    this.SetStatus(String.Format("Leak Checking Reservoir {0} ({1})", (this.Elapsed.TotalSeconds - STABILIZE).ToString("N0"), LEAKCHECK));
                    return;
                }

                this.StopTimer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
            }
		}

		/// <summary>
		/// Nothing is prepared here, because Tick sets the baseline.
		/// </summary>
		protected override bool Start()
		{
			return true;
		}
	}
}
