/*
 * Fixes the generic cryogen-line parameter type to MilMethodModel, so Mil steps get typed access
 * to their method; construction passes straight to the base.
 */
using Brivabex.Infrastructure.Models;
using Belrador.Common.Modules.Process;
using Brivabex.Modules.Methods.Models.Mil;

namespace Brivabex.Modules.Mil.Process.Parameters
{
    internal sealed class MilParameters : CryogenLineParameters<MilMethodModel>
    {
        internal MilParameters(Configuration.Models.ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
        }
    }
}
