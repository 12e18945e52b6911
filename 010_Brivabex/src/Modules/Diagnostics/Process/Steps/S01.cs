/*
 * Sets the eight-port valve to Trap, the trap valve to M1M2 and the loop valve to Inline, retrying
 * on each tick until that succeeds, then stops the timer.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class S01 : DiagnosticsStepBase<RotaryValveResultEvent, RotaryValveResultEventArgs>
	{
		public S01(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "S01")
		{
		}

		/// <summary>
		/// Left empty, so this step publishes no result.
		/// </summary>
		protected override void GenerateResults()
		{
		}

		protected override void Tick()
		{
			if (SetValvesAndGetSuccess(EightPortValvePositions.Trap, TrapValvePositions.M1M2, LoopValvePositions.Inline))
			{
				StopTimer();
			}
		}
	}
}
