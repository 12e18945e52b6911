/*
 * Parameter bundle for a CTS run, built on CtsLineParameters with the CTS method model. The
 * configuration and status publisher go straight to the base, and CtsProcess fills in the method,
 * sequence item, temperatures and DAC after construction. The only member added here is
 * FlowPathRequiresFlushing, which starts false.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Methods.Models.Cts;

namespace Brivabex.Modules.Cts.Process.Parameters
{
    internal sealed class CtsParameters : CtsLineParameters<CtsMethodModel>
    {
        #region properties

        #endregion

        #region constructor

        internal CtsParameters (ConfigurationModel configuration,
                                IProcessStatusPublisher processStatusPublisher) : base(configuration,
                                                                               processStatusPublisher)
        {
            FlowPathRequiresFlushing = false;
        }

        public bool FlowPathRequiresFlushing
        {
            get;
            set;
        }

        #endregion

        #region methods

        #endregion
    }
}
