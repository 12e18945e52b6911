/*
 * Fixes the CTS line parameters to C2MethodModel so the generic base works with C2 method
 * settings. It adds no members and passes its configuration and publisher straight to the base.
 */
namespace Brivabex.Modules.C2.Process.Parameters
{
    using Belrador.Common.Modules.Process;
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Models;
    using Belrador.Instruments.AutoSamplers.E7650.Enums;
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Methods.Models.C2;
    using System.Diagnostics;

    internal sealed class C2Parameters : CtsLineParameters<C2MethodModel>
    {
        internal C2Parameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
        }
    }
}
