/*
 * Holds the timing and setpoint values an Inj process run reads, filled in once at construction
 * and left writable through public setters afterwards.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.Inj.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
            M3Setpoint = -175;
            // InjFocuserDuration is read as minutes: a configured 2.5 gives a FocusingDuration of
            // 2 minutes 30 seconds.
            FocusingDuration = TimeSpan.FromMinutes(configuration.InjFocuserDuration);
            InjectDuration = TimeSpan.FromMinutes(3);
        }

        public TimeSpan FocusingDuration { get; set; }

        public TimeSpan InjectDuration { get; set; }

        public double M3Setpoint { get; set; }
    }
}
