/*
 * Step "10" injects the loop for InjectDuration minutes, then shuts injection down through
 * CleanUp.
 */
#region Using Directives

using System;

using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;

using Belrador.SL2;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{

    #region Using Statements

    #endregion

    /// <summary>
    ///     Loop Injection
    /// </summary>
    internal sealed class S10 : MilStepBase
    {
        #region Constructors

        public S10(CoreBase core, MilParameters parameters)
            : base(core, parameters, "10")
        {
        }

        #endregion

        #region Protected Methods

        protected override bool Finish()
        {
            CleanUp();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (IsCryogenSystem()) Valves.MasterCryoValve = false;

            // With the focuser enabled, S08 skips injection, so the GC is started here. The
            // InjectTime check limits this to the first such tick and skips it when S08 already
            // set the time.
            if(Method.IsFocuserEnabled && !Parameters.SequenceItem.InjectTime.HasValue)
            {
                Parameters.SequenceItem.InjectTime = DateTime.Now;

                StartGC();
                if (IsCryogenSystem()) Valves.InjectGas = true;
            }

            if (Elapsed.TotalMinutes < Method.InjectDuration)
            {
                // IntStd and Sample are open only during the first 0.1 minute (6 seconds) of the
                // step, then closed for the rest of InjectDuration. This happens whether or not
                // IsIntStdEnabled is set.
                if (Elapsed.TotalMinutes<.1)
                {
                    Instrument.Instrument7650.Valves.IntStd = true;
                    Instrument.Instrument7650.Valves.Sample = true;
                }
                else
                {
                    Instrument.Instrument7650.Valves.IntStd = false;
                    Instrument.Instrument7650.Valves.Sample = false;
                }

                if (IsCryogenSystem()) Valves.InjectGas = true;

                SetStatusByMinutes("Injecting Loop", Elapsed.TotalMinutes, Method.InjectDuration);
          }
            else
            {
                CleanUp();
                StopTimer();
            }
        }

        /// <summary>
        /// Closes the inject and pressure fill gas valves and stops the GC. Finish also runs it, so
        /// these are reset whenever Finish is called.
        /// </summary>
        private void CleanUp()
        {
            Valves.InjectGas = false;
            Valves.PressureFillGasValve = false;

            StopGC();
        }

        #endregion
    }
}
