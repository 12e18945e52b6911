/*
 * Runs a flow with a fixed proportional-valve DAC value as one process. PerformProcess reads the
 * byte value from its argument into ProcessParameters.FlowRateDAC and runs one S01FlowRateByDAC
 * step through PerformWork. There is no validity check. A failed step or any exception makes it
 * return true, and cleanup and idling follow either way.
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
    internal sealed class FlowRateProcessByDAC : ProcessBase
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

        internal FlowRateProcessByDAC(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, nameof(FlowRateProcessByDAC), "Default", true)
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
                ProcessParameters parameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                // Convert.ToByte throws OverflowException for values outside 0 to 255, such as 300
                // or -1, and the catch turns that into an error result; null converts to 0.
                parameters.FlowRateDAC = Convert.ToByte(obj);

                if (!hasError && !PerformWork(new S01FlowRateByDAC(_Core, parameters)))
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
                // Idles the setpoints whether the step succeeded, failed or threw.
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
     
        #endregion
    }
}
