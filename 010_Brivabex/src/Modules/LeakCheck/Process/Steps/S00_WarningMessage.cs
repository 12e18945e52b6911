/*
 * Shows a reminder to close canister valves and holds the sequence until the user continues; the
 * step timer stops on the first tick after IsContinued becomes true.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using Belrador.Common.Modules.Timers;



namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S00_WarningMessage : LeakCheckStepBase
    { 
        internal S00_WarningMessage(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Warning")
        {
            // Continue is enabled here, before any tick, so the message can be acknowledged while
            // it is on screen.
            SetIsContinueEnabled(true);
            CanContinue = true;
           
        }
        protected override void Tick()
        {
            if (!IsContinued)
            {
                SetStatus("Make sure all canister valves are closed to prevent unintended sample loss.");
                
            }
            else
            {
                StopTimer();
            }
        }
    }
}
