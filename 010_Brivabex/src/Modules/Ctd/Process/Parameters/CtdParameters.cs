#region Namespace Imports

using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Method.Models.Ctd;

#endregion // Namespace Imports



namespace Brivabex.Modules.Ctd.Process.Parameters
{
    /// <summary>
    /// 
    /// </summary>
    internal sealed class CtdParameters : CryogenLineParameters<CtdMethodModel>
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="processStatusPublisher"></param>
        internal CtdParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {

        }

        #endregion // Constructors
    }
}
