/*
 * Base for diagnostic steps: each subclass builds its outcome in GenerateResults, which Finish
 * runs before the base step finishes, and AddResult stores the outcome and broadcasts it.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Prism.Events;
using System;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps.Base
{
	internal abstract class DiagnosticsStepBase<TEvent, TEventArgs> : StepBase<ProcessParameters> where TEvent : PubSubEvent<TEventArgs>, new() where TEventArgs : EventArgs, new()
	{
		protected abstract void GenerateResults();

		internal DiagnosticsStepBase(CoreBase core, ProcessParameters parameters, string name)
			: base(core, parameters, name)
		{
		}

		protected void AddResult(TEventArgs result)
		{
			// The result is stored in the shared parameters first, so subscribers to the published
			// event can already find it in Results.
			Parameters.Results.Add(result);
			EventAggregator.GetEvent<TEvent>().Publish(result);
		}

		protected override bool Finish()
		{
			GenerateResults();
			return base.Finish();
		}
	}
}
