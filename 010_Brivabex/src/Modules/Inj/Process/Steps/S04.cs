/*
 * Step "4" keeps the master cryo valve closed. For the configured InjectDuration it holds the
 * InjectGas valve open and GCStartA high, posting progress as it goes. On the first tick where
 * Elapsed reaches the duration, it closes the valve, drops GCStartA and stops the timer.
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
    internal sealed class S04 : InjStepBase
    {
        #region Constructors
        public S04(CoreBase core, ProcessParameters parameters) 
            : base(core, parameters, "4")
        {
        }
        #endregion Constructors

        #region Protected Methods
        protected override void Tick()
        {
            try
            {
                // The valve is closed on every tick, so cooling stays off during injection.
                this.Valves.MasterCryoValve = false;

                // The comparison is strict. With a 30 second InjectDuration, the gas flows until
                // Elapsed reaches 0.5 minutes.
                if(this.Elapsed.TotalMinutes < this.Parameters.InjectDuration.TotalMinutes)
                {
                    this.Valves.InjectGas = true;
                    this.Instrument.Instrument7200.GCReady.GCStartA = true;
                    SetStatusByMinutes("Injecting", this.Elapsed, this.Parameters.InjectDuration);
                }
                else
                {
                    // Both outputs are reset before StopTimer, so the step never ends with gas
                    // still flowing or the start signal still raised.
                    this.Valves.InjectGas = false;
                    this.Instrument.Instrument7200.GCReady.GCStartA = false;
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
