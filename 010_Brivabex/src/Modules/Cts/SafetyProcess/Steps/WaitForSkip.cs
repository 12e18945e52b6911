/*
 * Last safety step: it holds the process in place and repeats a status each tick until the step is
 * skipped.
 */
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.SafetyProcess.Steps
{
    internal sealed class WaitForSkip : StepBase<ParametersBase>
    {
        public WaitForSkip(CoreBase core, ParametersBase parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
            IsTimeOutEnabled = false;
        }

        protected override void Tick()
        {
            SetStatus("Rotary Valves in the Safety Position");
            // With the timeout off, skipping is what ends this step.
            if (IsSkipped)
                StopTimer();
        }
    }
}
