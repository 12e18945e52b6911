/*
 * Leaves the valves in a final state after leak checking. Outside test mode, each tick requests
 * stream-select Bottle1, trap M1M2 and loop Off, and the timer stops only once
 * SetValvesAndGetSuccess reports success. In test mode the timer stops on the first tick.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using Belrador.IMS.Enums;
using Belrador.Common.Modules.Timers;
using Brivabex.Properties;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S05_LeakCheckFinalMoveValve : LeakCheckStepBase
    {
        public S05_LeakCheckFinalMoveValve(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "LC5")
        {
            IsTimeOutEnabled = false;
        }

        protected override void Tick()
        {
            if (!Settings.Default.IsTestMode)
            {
                if (!SetValvesAndGetSuccess(EightPortValvePositions.Bottle1, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Off))
                {
                    return;
                }
            }

            StopTimer();
        }
    }
}
