/*
 * Step "2" does no work of its own: its Tick override only calls StopTimer, so no valve or
 * temperature changes happen here.
 */
#region Using Directives


using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{
    #region Using Statements

    #endregion

    /// <summary>
    ///     Loop Cooling    
    /// </summary>
    internal sealed class S02 : MilStepBase
    {
        #region Constructors

        public S02(CoreBase core, MilParameters parameters)
            : base(core, parameters, "2")
        {
        }

        #endregion

        #region Protected Methods

        protected override  void Tick()
        {
            StopTimer();
        }

        #endregion
    }
}
