/*
 * Runs the extended-volume flow as one process. PerformProcess builds ProcessParameters from the
 * configuration held by ConfigurationViewModel and the status publisher, stores the requested
 * volume taken from its argument, and hands one S01FlowRateExtendedVolume step to PerformWork. The
 * method returns true when anything failed, whether the step reported failure or an exception was
 * thrown. The finally block clears the status after a success and puts the core back to idle
 * setpoints.
 */
using System;

using Prism.Events;

using Belrador.Common.Modules.Process;
using Belrador.Logging;

using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.FlowRate.Process.Parameters;
using Brivabex.Modules.FlowRate.Process.Steps;
using Brivabex.Models.Core;


namespace Brivabex.Modules.FlowRate.Process
{
    /// <summary>
    /// Event Aggregator Process
    /// </summary>
    internal sealed class FlowRateExtendedVolumeProcess : ProcessBase
    {
        // Instance area

        //--------------
        // Member Fields
        //--------------
        #region member fields

        private readonly Core _Core;
        
        #endregion

        // Object Lifetime
        //----------------
        #region object lifetime

        internal FlowRateExtendedVolumeProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, nameof(FlowRateExtendedVolumeProcess), "Default", true)
        {
            _Core = core;
        }
        #endregion

        // Member Methods
        //---------------
        #region member methods

        protected override bool PerformProcess(object obj)
        {
            bool hasError = false;

            try
            {
                // IsValid returns true in every case, so this early return is never taken; if it
                // were, the finally block would still run.
                if (!IsValid())
                {
                    hasError = true;
                    return hasError;
                }

                ProcessParameters parameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                parameters.Volume = Convert.ToDouble(obj);

                   if (!hasError && !PerformWork(new S01FlowRateExtendedVolume(_Core, parameters)))
                   {
                       hasError = true;
                   }

       
            }
            catch (Exception ex)
            {
                hasError = true;
                SetError(ex.Message);

                DebugLog.WriteToLog(Paths.Current.Logs, ex);
            }
            finally
            {
                CleanUp(hasError);
                // Runs after an early return, a failed step or an exception alike, so every exit
                // path leaves the hardware at idle setpoints.
                _Core.IdleSetpoints();
            }

            return hasError;
        }

        private void CleanUp(bool isCancelled)
        {
            if (!isCancelled)
            {
                SetStatus(string.Empty);
            }
        }
     
        private bool IsValid()
        {
            return true;
        }

        #endregion

    }
}
