/*
 * Step "2" opens the master cryo valve and waits for the M3 focuser to reach M3Setpoint. It
 * applies its own 15 minute limit, which posts an error and sets IsTimedOut. Once cooling is done,
 * it holds for a stabilization window of 0.2 minutes (12 seconds), measured on the same Elapsed
 * clock, and then stops the timer.
 */
using Brivabex.Infrastructure;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Inj.Process;
using Brivabex.Modules.Inj.Process.Parameters;
using Brivabex.Modules.Inj.Process.Steps.Base;
using Belrador.Common.Modules.Process;

using System;
using Microsoft.VisualBasic;

using Telerik.Windows.Controls;

namespace Brivabex.Modules.Inj.Process.Steps
{
    internal sealed class S02 : InjStepBase
    {
        #region Constructors
        public S02(CoreBase core, ProcessParameters parameters) 
            : base(core, parameters, "2")
        {
        }
        #endregion Constructors

        #region Protected Methods
        protected override void Tick()
        {
            try 
            {
                // The valve is set open on every tick, so it stays open for the whole cooling
                // wait.
                this.Valves.MasterCryoValve = true;

                // This check comes first, so a focuser still cooling after 15 minutes ends the
                // step with an error.
                if(this.Elapsed.TotalMinutes > 15)
                {
                    SetError("M3 Cooling Timeout", true);
                    IsTimedOut = true;
                    return;
                }

                // While this returns true, the tick ends here and no stabilization status is
                // shown.
                if(IsFocuserCooling(this.Parameters.M3Setpoint))
                    return;

                // Elapsed counts from the start of the step. If cooling took 20 seconds, this test
                // is already false, and the timer stops on the first tick after cooling.
                if(this.Elapsed.TotalMinutes <= 0.2)
                {
                    SetStatusByMinutes("M3 Stabilization", this.Elapsed, new TimeSpan(0,0,12));
                }
                else
                {
                    this.StopTimer();
                }
            }
            catch(Exception e)
            {
                SetError(e.Message, true);
            }
        }
        protected override bool Start()
        {
            return true;
        }
        #endregion Protected Methods
    }
}
