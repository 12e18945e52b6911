using System;
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Core;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal sealed class MasterCryoTestProcess : ProcessBase
    {
        private readonly Core _Core;

        internal MasterCryoTestProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "MasterCryoTestProcess", "Default", true)
        {
            _Core = core;
        }

        /// <summary>
        /// Returns true when a step fails or stops early. An exception is reported through SetError
        /// and still returns false.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            // If the process is canceled for any reason, 
            // it is important to execute the clean up. 
            bool isCancelled = false;
            try
            {
                // Set Initial Variables
                SetStatus(string.Empty);
                SetError(string.Empty);
                // Returns before any step runs. The finally block still restores idle setpoints.
                if (!_Core.Communication.Is7200Communicating)
                {
                    SetError("7200 Instrument Not Communicating, aborting...");
                    return true;
                }

                // Parameters are the parameters given to each step, 
                // currently they are the same for each step but could be refactored to be individual
                var placeHolder = new ConfigurationViewModel();
                placeHolder.LoadDefaultFile();
                // Taking a shallow clone keeps the steps from changing the loaded configuration's
                // model object itself.
                var parameters = new MasterCryoTestParameters(placeHolder.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);

                // If any work is cancelled, stop trying to do the next work.
                if (!isCancelled && !PerformWork(new S01_CoolDown(_Core, parameters)))
                    isCancelled = true;

                // S02 runs only after S01 has cooled both traps. Its test window assumes the traps
                // are already cold.
                if (!isCancelled && !PerformWork(new S02_Wait(_Core, parameters)))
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
                // This runs on every exit path, including the early return and exceptions, so
                // heaters and valves never stay at test settings.
                _Core.IdleSetpoints();
            }

            return isCancelled;
        }

        private void CleanUp(bool isCancelled)
        {
            // Publish Process Complete
            // 1. Anything to Clean Up?
            SetStatus(string.Empty);
        }
    }
}
