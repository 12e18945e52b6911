/*
 * Shared base for the CTS leak-check steps; it binds StepBase to CtsParameters and passes the
 * core, parameters and step id through.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.LeakCheck
{
    internal abstract class CtsLeakCheckStepBase : StepBase<CtsParameters>
    {
        public CtsLeakCheckStepBase (CoreBase core, CtsParameters parameters, string id) : base(core, parameters, id)
        {
        }
    }
}
