/*
 * Step "4" waits for the focuser to cool to Method.FocuserTemperature, but only when the focuser
 * is enabled; otherwise the first Tick stops the timer.
 */
#region Using Directives

using System;

using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.IMS.Enums;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{

    #region Using Statements

    #endregion

    /// <summary>
    ///     Cooling Focuser
    /// </summary>
    internal sealed class S04 : MilStepBase
    {
        #region Constructors

        public S04(CoreBase core, MilParameters parameters)
            : base(core, parameters, "4")
        {

        }

        #endregion

        #region Protected Methods

        protected override void Tick()
        {
            if(Method.IsFocuserEnabled)
            {
                if (IsCryogenSystem()) Valves.MasterCryoValve = true;

                // The timeout is checked before the cooling test. Once more than 15 minutes have
                // passed since TimerStartTime, the step raises an error even if cooling is still
                // under way, and returns without stopping the timer.
                if (DateTime.Now.Subtract(TimerStartTime).TotalMinutes > 15) // Auto Stop Timeout
                {
                    SetError("M3 Cooling Timeout", true);
                    return;
                }

                // A true result ends this tick without StopTimer, so the cooling check repeats on
                // the next pass.
                if (IsFocuserCooling(Method.FocuserTemperature)) return;
            }

            StopTimer();
        }

        #endregion
    }
}
