/*
 * Carries what the idle steps share: the configuration and status publisher passed to
 * ParametersBase, plus a temperatures model that is assigned after construction and is null until
 * then.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Temperatures.Models;
using Brivabex.Modules.Temperatures.ViewModels;

namespace Brivabex.Modules.IdleSetpoints.Process.Parameters
{
    internal sealed class IdleParameters : ParametersBase
    {
        #region Public
        internal IdleParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
        }
        public TemperaturesModel Temperatures { get; set; }

        #endregion
    }
}
