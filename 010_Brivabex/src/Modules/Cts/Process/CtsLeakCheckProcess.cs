using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Core;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Brivabex.Modules.Cts.Process.LeakCheck;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process
{
    internal sealed class CtsLeakCheckProcess : ProcessBase
    {
        private readonly Core _Core;

        internal CtsLeakCheckProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "CtsLeakCheck", "Default", true)
        {
            _Core = core;
        }

        /// <summary>
        /// Only S02 runs. No try/finally or idle setpoints are used here, so an exception from the
        /// step propagates to the caller.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            // If the process is canceled for any reason, 
            // it is important to execute the clean up. 
            bool isCancelled = false;

            // Parameters are the parameters given to each step, 
            // currently they are the same for each step but could be refactored to be individual
            var parameters = CreateParameters();

            if (!isCancelled)
            {
                if (!isCancelled && !PerformWork(new S02(_Core, parameters)))
                    isCancelled = true;
            }
    
            // Returns true when S02 fails or is stopped.
            return isCancelled;
        }

        private void CleanUp(bool isCancelled)
        {
            // Publish Process Complete
            // 1. Anything to Clean Up?
            SetStatus(string.Empty);
        }

        private CtsParameters CreateParameters()
        {
            var placeHolder = new ConfigurationViewModel();
            placeHolder.LoadDefaultFile();
            var parameters = new CtsParameters(placeHolder.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
            return parameters;
        }
    }
}
