/*
 * Runs the injection cycle on a ProcessBase worker. PerformProcess takes one configuration
 * snapshot and then repeats the four steps S01 to S04 in order. Each step is built fresh on every
 * pass and is run through PerformWork. The cycle stops only when a step's PerformWork returns
 * false or when an exception is thrown. In either case the finally block runs CleanUp and then
 * idles the core setpoints.
 */
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Inj.Process.Parameters;
using Brivabex.Modules.Inj.Process.Steps;
using Prism.Events;
using System;

namespace Brivabex.Modules.Inj.Process
{
    internal sealed class InjProcess : ProcessBase
    {
        #region Fields

        /// <summary>
        /// The core supplies the configuration view model and the idle setpoints, and every step is
        /// constructed with it.
        /// </summary>
        private Brivabex.Models.Core.Core _Core;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor of InjProcess.
        /// </summary>
        internal InjProcess(IEventAggregator eventAggregator, Brivabex.Models.Core.Core core)
            : base(eventAggregator, "InjProcess", "Default", true)
        {
            _Core = core;
        }
        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Main Process Code.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            // The value starts false, and the first step whose PerformWork returns false sets it
            // to true, which ends both the guards and the loop.
            bool isCancelled = false;
            try
            {
                // The snapshot is taken once, before the loop, so every pass and every step shares
                // this one ProcessParameters object.
                ProcessParameters runParameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), base.ProcessStatusPublisher);
                do
                {
                    // Each guard skips the remaining steps once one has failed: if S02 fails, then
                    // S03 and S04 are not built, and the while condition ends the loop.
                    if (!isCancelled)
                    {
                        isCancelled = !PerformWork(new S01(_Core, runParameters));
                    }
                    if (!isCancelled)
                    {
                        isCancelled = !PerformWork(new S02(_Core, runParameters));
                    }
                    if (!isCancelled)
                    {
                        isCancelled = !PerformWork(new S03(_Core, runParameters));
                    }
                    if (!isCancelled)
                    {
                        isCancelled = !PerformWork(new S04(_Core, runParameters));
                    }
                } while (!isCancelled);
                runParameters = null;
            }
            catch (Exception e)
            {
                // An exception is treated as a cancel, so the caller sees the same result as a
                // failed step, and the message is also set as the process error.
                isCancelled = true;
                this.SetError(e.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, e);
            }
            finally
            {
                // The loop and an exception both end with isCancelled true.
                CleanUp(isCancelled);
                // This runs after CleanUp on every exit path, including an exception, so the
                // instrument is always left on its idle setpoints.
                _Core.IdleSetpoints();
            }
            return isCancelled;
        }

        /// <summary>
        /// Performs clean up at end or cancel of run.
        /// </summary>
        /// <param name="isCancelled"></param>
        private void CleanUp(bool isCancelled)
        {
            if (!isCancelled)
            {
                base.SetStatus(string.Empty);
            }
        }
        #endregion Protected Methods
    }
}
