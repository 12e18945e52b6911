/*
 * Parameter set for the morning-system steps; it adds nothing and hands the configuration model
 * and status publisher to ParametersBase.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.MorningSystem.Process.Parameters
{
    internal sealed class MorningSystemParameters : ParametersBase
    {
        internal MorningSystemParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher)
        { }
    }
}
