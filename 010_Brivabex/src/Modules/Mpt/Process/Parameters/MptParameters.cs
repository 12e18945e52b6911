/*
 * Parameter set for the MPT steps: binds CryogenLineParameters to MptMethodModel and passes the
 * configuration model and status publisher to the base.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Method.Models.Mpt;

namespace Brivabex.Modules.Mpt.Process.Parameters
{
    internal sealed class MptParameters : CryogenLineParameters<MptMethodModel>
    {
        internal MptParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration,processStatusPublisher)
        { }
    }
}
