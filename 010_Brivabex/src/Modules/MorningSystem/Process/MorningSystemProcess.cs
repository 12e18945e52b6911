/*
 * Runs the morning-system sequence and returns true when it was cancelled or failed. It first
 * checks that the 7200 is communicating. It then builds MorningSystemParameters from
 * ShallowCloneOfUnderLyingModel and the status publisher, runs step S01 through PerformWork, and
 * starts a BakeOutProcess as a subprocess. The finally block always calls CleanUp and then
 * _Core.IdleSetpoints, so idle setpoints are applied even after an early return or an exception.
 */
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Core;
using Brivabex.Modules.BakeOut.Process;
using Brivabex.Modules.MorningSystem.Process.Parameters;
using Brivabex.Modules.MorningSystem.Process.Steps;
using Prism.Events;
using System;

namespace Brivabex.Modules.MorningSystem.Process
{
    internal sealed class MorningSystemProcess : ProcessBase
    {
        private readonly Core _Core;

        internal MorningSystemProcess(IEventAggregator eventAggregator, Core core) : base(eventAggregator, "MorningSystemProcess", "Default", true)
        {
            _Core = core;
        }
        protected override bool PerformProcess(object obj)
        {
            bool IsCancelled = false;
            try
            {
                SetStatus(MessageDictionary.GetMessage(1));
                SetError(string.Empty);

                // This early return still runs the finally block, so setpoints go idle, and
                // because the run counts as cancelled the error status stays shown.
                if (!_Core.Communication.Is7200Communicating)
                {
                    SetStatus(ErrorDictionary.GetErrorMessage(2));
                    SetError(ErrorDictionary.GetErrorMessage(2));
                    IsCancelled = true;
                    return IsCancelled;
                }

                if (!IsValid())
                {
                    IsCancelled = true;
                    return IsCancelled;
                }

                var Parameters = new MorningSystemParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);

                // PerformWork returning false marks the run as cancelled, and the bake-out
                // subprocess is then skipped.
                if (!IsCancelled && !PerformWork(new S01(_Core, Parameters)))
                    IsCancelled = true;

                if (!IsCancelled)
                    IsCancelled = StartCTSBakeOut();
            

            }
            catch (Exception e)
            {
                // An exception marks the run as cancelled, so CleanUp keeps the status and the
                // error stays visible.
                IsCancelled = true;
                SetError(e.Message);
                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, e, "");
            }
            finally
            {
                CleanUp(IsCancelled);
                _Core.IdleSetpoints();
            }
            return IsCancelled;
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

        /// <summary>
        /// PerformProcess stores this result as IsCancelled. An exception from StartSubProcess
        /// becomes true, so it is reported as a cancelled run instead of being thrown.
        /// </summary>
        private bool StartCTSBakeOut()
        {
            try
            {
                return StartSubProcess(new BakeOutProcess(EventAggregator, _Core),1);
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
