/*
 * Runs the instrument's idle sequence. Start hands its argument to the base class's
 * PerformProcessWrapper. The PerformProcess override builds one IdleParameters object from freshly
 * loaded default configuration and temperature files. It passes that same object to two steps run
 * in order: S01_IdleSetpoints, then DefaultRotaryValvePositions. A step failure does not stop the
 * sequence; it only keeps the "Instrument Idle" status from being set at the end.
 */
using Belrador.Common.Data;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Timers;
using Brivabex.Models.Core;
using Prism.Events;
using System.Windows;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.IdleSetpoints.Process.Parameters;
using Brivabex.Modules.IdleSetpoints.Process.Steps;
using Brivabex.Modules.Temperatures.ViewModels;
using Brivabex.Properties;


namespace Brivabex.Modules.IdleSetpoints.Process
{
    internal sealed class IdleSetpointsProcess : ProcessBase
    {
        private readonly Core _Core;

        internal IdleSetpointsProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "IdleSetpointsProcess", "Default", true)
        {
            _Core = core;
        }

        internal void Start(object obj)
        {
            PerformProcessWrapper(obj);
        }

        protected override bool PerformProcess(object obj)
        {
            // Without communication no step runs and false is returned. Otherwise true is returned
            // even if a step fails, so the result only tells whether the sequence was attempted.
            if (!_Core.Communication.Is7200Communicating)
            {
                return false;
            }

            var isCancelled = false;

            var parameters = CreateParameters();

            var idleInstrument = new S01_IdleSetpoints(_Core, parameters);
            if (!PerformWork(idleInstrument))
            {
                isCancelled = true;
            }

            // This step runs whatever the first step returned, because isCancelled only records a
            // failure and does not skip later work.
            var defaultRotaryValvePositions = new DefaultRotaryValvePositions(_Core, parameters, "Default");
            if (!PerformWork(defaultRotaryValvePositions))
            {
                isCancelled = true;
            }

            parameters = null;

            // After a failed step, the status is left as the steps set it instead of being
            // replaced by the idle message.
            CleanUp(isCancelled);

            return true;
        }

        private void CleanUp(bool isCancelled)
        {
            if (!isCancelled)
            {
                SetStatus("Instrument Idle");
            }
        }

        /// <summary>
        /// New view models are created and their default files loaded on every call, so each run
        /// reads those files afresh.
        /// </summary>
        private IdleParameters CreateParameters()
        {
            var configViewModel = new ConfigurationViewModel();
            configViewModel.LoadDefaultFile();

            var temperaturesViewModel = new TemperaturesViewModel();
            temperaturesViewModel.LoadDefaultFile();

            // Steps get shallow clones of the loaded models, plus this process's status publisher
            // for reporting.
            var parameters = new IdleParameters(configViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
            
            parameters.Temperatures = temperaturesViewModel.ShallowCloneOfUnderLyingModel();
            
            return parameters;
        }
    }
}
