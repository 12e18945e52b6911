/*
 * Runs the diagnostic sequence. PerformProcess wraps a clone of the core's configuration and the
 * status publisher in a parameters object and runs a single DFlowRate step through PerformWork.
 * Whatever the outcome, it then tidies the status and returns the core to idle setpoints. The
 * returned flag is true when the run was cancelled, the step reported failure or an exception was
 * caught.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Models.Core;
using Prism.Events;

using Directories = Brivabex.Infrastructure.Directories;
using Logging = Belrador.Logging;

namespace Brivabex.Modules.Diagnostics.Process
{
    internal sealed class DiagnosticsProcess : ProcessBase
    {
        #region Fields
        private Core _Core;
        #endregion

        #region Constructors
        internal DiagnosticsProcess(IEventAggregator eventAggregator, Core core)
        : base(eventAggregator, "DiagnosticsProcess", "Default", true)
        {
            _Core = core;
        }
        #endregion

        #region Methods
        private void CleanUp(bool isCancelled)
        {
            if (isCancelled == false)
            {
                SetStatus(string.Empty);
            }
        }
        protected override bool PerformProcess(object obj)
        {
            bool isCancelled = false;
            try
            {
                if (IsValid() == false)
                {
                    isCancelled = true;
                    return isCancelled;
                }

                var processParameters = new Parameters.ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);

                // The arguments 60 and 120 are DFlowRate's target flow rate and target volume. A
                // false return from PerformWork marks the run as cancelled.
                if (isCancelled == false && !PerformWork(new Steps.DFlowRate(_Core, processParameters, 60, 120)))
                {
                    isCancelled = true;
                }
            }
            catch (Exception ex)
            {
                isCancelled = true;
                SetError(ex.Message);
                Logging.DebugLog.WriteToLog(Directories.Paths.Current.Logs, ex, "");
            }
            finally
            {
                // The finally block runs after the early return and after exceptions too. Status
                // is blanked only on success, so a message set by SetError in the catch stays
                // visible. IdleSetpoints runs in every case.
                CleanUp(isCancelled);
                _Core.IdleSetpoints();
            }
            return isCancelled;
        }

        private bool IsValid()
        {
            return true;
        }
        #endregion
    }
}
