/*
 * Step "13" restores the valves to eight-port Position3, trap M1M2 and loop Inline with trap
 * cooling removed. It retries on each Tick until SetValvesAndGetSuccess succeeds, then stops.
 */
#region Using Directives


using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;

using Belrador.IMS.Enums;
using Belrador.SL2;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{
    #region Using Statements

    #endregion

    /// <summary>
    ///     Restore Valves
    /// </summary>
    internal sealed class S13 : MilStepBase
    {
        #region Constructors

        public S13(CoreBase core, MilParameters parameters)
            : base(core, parameters, "13")
        {
        }

        #endregion

        #region Protected Methods

        protected override void Tick()
        {
            // Unlike the other steps, this clears MasterCryoValve without checking
            // IsCryogenSystem.
            Valves.MasterCryoValve = false; //remove trap cooling

            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position3, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            StopTimer();
        }

        #endregion
    }
}
