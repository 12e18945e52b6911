/*
 * Runs one bake out step chosen by the caller's argument. PerformProcess snapshots the
 * configuration and temperatures into a ProcessParameters, builds the matching step with the
 * shared Core and hands it to PerformWork. On every path the finally block clears the status after
 * a good run and returns the instrument to idle setpoints. The method returns true when the run
 * was cancelled or failed.
 */
namespace Brivabex.Modules.BakeOut.Process
{
    using System;
    using System.Diagnostics;
    using Belrador.Common.Modules.Process;
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Directories;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Models;
    using Brivabex.Models.Core;
    using Brivabex.Modules.BakeOut.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;
    using Prism.Events;

    internal sealed class BakeOutProcess : ProcessBase
    {
        //  saved information.
        private readonly Core _Core;

        //  constructors
        internal BakeOutProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, true)
        {
            //  save 
            _Core = core;
        }

        //  implimentaion
        protected override bool PerformProcess(object obj)
        {
            // True means cancelled or failed, and it is the value PerformProcess returns.
            Boolean isCancelled = false;

            try
            {
                //  validate before starting
                if (!IsValid())
                {
                    isCancelled = true;

                    return isCancelled;
                }

                //  create the parameters snapshot.
                ProcessParameters parameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher, _Core.Temperatures.ShallowCloneOfUnderLyingModel());

                //  run the selected bake out step
                Int32 selection = System.Convert.ToInt32(obj);

                // Convert.ToInt32 turns a null argument into 0, so null runs the standard bake
                // out. Values other than 0, 1 or 2 run no step and end as a normal completion.
                if (selection == 0)
                {
                    if (!isCancelled && !PerformWork(new Steps.S01_BakeOut(_Core, parameters)))
                        isCancelled = true;
                }
                else if (selection == 1)
                {
                    if (!isCancelled && !PerformWork(new Steps.S01_CtsBakeOut(_Core, parameters)))
                        isCancelled = true;
                }
                else if (selection == 2)
                {
                    if (!isCancelled && !PerformWork(new Steps.S01_C2BakeOut(_Core, parameters)))
                        isCancelled = true;
                }

                CleanUp(isCancelled);

                _Core.IdleSetpoints();
            }
            catch (Exception e)
            {
                isCancelled = true;
                // This error status stays visible because CleanUp clears the status only when the
                // run was not cancelled.
                SetError(e.Message);
                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, e, "");
            }
            finally
            {
                // This runs after an exception as well, so the setpoints are idled before the
                // method returns on any path.
                CleanUp(isCancelled);
                _Core.IdleSetpoints();
            }
            return isCancelled;
        }

        private void CleanUp(Boolean isCancelled)
        {
            if (!isCancelled)
                SetStatus(string.Empty);
        }

        // business logic
        private bool IsValid()
        {
            return true;
        }

    }
}
