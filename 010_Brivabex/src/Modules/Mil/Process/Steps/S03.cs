/*
 * Step "3" holds the sequence until IsGCReady reports true, checking once per Tick.
 */
#region Using Directives

using System;

using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{

    #region Using Statements

    #endregion

    /// <summary>
    ///     Wait for GC ready signal
    /// </summary>
    internal sealed class S03 : MilStepBase
    {
        #region Constructors

        public S03(CoreBase core, MilParameters parameters)
            : base(core, parameters, "3")
        {
        }

        #endregion

        #region Protected Methods

        protected override void Tick()
        {
            // While the GC is not ready, the step only refreshes its status text and keeps its
            // timer running. This step has no timeout of its own.
            if (!IsGCReady())
            {
                SetStatus("Waiting for GC Ready");
            }

            else
            {
                StopTimer();
            }
        }

        #endregion
    }
}
