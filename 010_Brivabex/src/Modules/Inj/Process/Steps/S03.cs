/*
 * Step "3" keeps the master cryo valve closed and holds AuxStartA high for the configured
 * FocusingDuration, posting progress as it goes. On the first tick where Elapsed reaches the
 * duration, it drops AuxStartA and stops the timer, ending the step.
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
    internal sealed class S03 : InjStepBase
    {
        #region Constructors
        public S03(CoreBase core, ProcessParameters parameters) 
            : base(core, parameters, "3")
        {
        }
        #endregion Constructors

        #region Protected Methods
        protected override void Tick()
        {
            try
            {
                this.Valves.MasterCryoValve = false;
                // The comparison is strict. For example, with a 2 minute FocusingDuration, the
                // signal stays on at 1.9 minutes and is cleared at 2.0 minutes.
                if(this.Elapsed.TotalMinutes < this.Parameters.FocusingDuration.TotalMinutes)
                {
                    this.Instrument.Instrument7200.GCReady.AuxStartA = true;
                    SetStatusByMinutes("Focusing", this.Elapsed, this.Parameters.FocusingDuration);
                }
                else
                {
                    // AuxStartA is cleared before the timer stops, so the step never ends with the
                    // signal still raised.
                    this.Instrument.Instrument7200.GCReady.AuxStartA = false;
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
