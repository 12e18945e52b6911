/*
 * Declares the CTS line variant of the parameter base, which adds nothing of its own; the
 * constructor only forwards the configuration and status publisher.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.Common.Modules.Process;
    using Brivabex.Modules.Configuration.Models;

    internal abstract class CtsLineParameters<TofMethod> : ParametersBase<TofMethod>
    {
        #region Constructors

        public CtsLineParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher) { }
        #endregion
    }
}
