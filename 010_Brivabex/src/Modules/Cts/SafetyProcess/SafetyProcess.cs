using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core;
using Brivabex.Modules.Cts.SafetyProcess.Steps;
using Brivabex.Modules.Configuration.ViewModels;
using System;
using Prism.Events;

namespace Brivabex.Modules.Cts.SafetyProcess
{
    internal sealed class SafetyProcess : ProcessBase
    {
        private readonly Core _Core;

        internal SafetyProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "SafetyProcess", "Default", true)
        {
            _Core = core;
        }

        /// <summary>
        /// Runs the process through the base wrapper, not straight through PerformProcess.
        /// </summary>
        internal void Start(object obj)
        {
            PerformProcessWrapper(obj);
        }

        /// <summary>
        /// Always returns true. Cancellation is tracked only for CleanUp.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            // If the process is canceled for any reason, 
            // it is important to execute the clean up. 
            bool isCancelled = false;
            try
            {
                // Returns before any step, but the finally block still applies idle setpoints.
                if (!_Core.Communication.Is7200Communicating)
                    return false;

                // Parameters are the parameters given to each step, 
                // currently they are the same for each step but could be refactored to be individual
                var parameters = CreateParameters();

                // The order matters: the valves are parked first, then the traps are cooled, then
                // the process holds until the operator skips.
                if (!isCancelled && !PerformWork(new SafetyRotaryValvePositions(_Core, parameters, "Default")))
                    isCancelled = true;
                if (!isCancelled && !PerformWork(new CoolTraps(_Core, parameters, "Default")))
                    isCancelled = true;
                if (!isCancelled && !PerformWork(new WaitForSkip(_Core, parameters, "Default")))
                    isCancelled = true;


            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, ex);
            }
            finally
            {
                // Clean up and go back to idle setpoints after the Process is finished or cancelled at any time
                CleanUp(isCancelled);
                _Core.IdleSetpoints();
            }
            return true;
        }

        private void CleanUp(bool isCancelled)
        {
            // Publish Process Complete
            // 1. Anything to Clean Up?
            SetStatus(string.Empty);
        }

        /// <summary>
        /// Creates the parameters for each step
        /// </summary>
        /// <returns></returns>
        private ParametersBase CreateParameters()
        {
            var placeHolder = new ConfigurationViewModel();
            placeHolder.LoadDefaultFile();
            var parameters = new ParametersBase(placeHolder.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
            return parameters;
        }
    }
}
