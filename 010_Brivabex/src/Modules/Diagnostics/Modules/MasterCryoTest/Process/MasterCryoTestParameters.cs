/*
 * Parameter set for the master cryo test steps. It binds the cryogen line parameters to
 * MethodModel and passes the configuration and status publisher to the base unchanged.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal class MasterCryoTestParameters: CryogenLineParameters<MethodModel>
    {
        internal MasterCryoTestParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
        }
    }
}
