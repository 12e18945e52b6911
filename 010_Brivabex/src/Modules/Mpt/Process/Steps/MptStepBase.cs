/*
 * Binds CryogenLineStepBase to MptParameters and MptMethodModel for MPT steps, passing core,
 * parameters and step id straight to the base.
 */
namespace Brivabex.Modules.Mpt.Process.Steps
{
    using Brivabex.Infrastructure.Models.Steps.Base;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.Method.Models.Mpt;
    using Brivabex.Modules.Mpt.Process.Parameters;

    internal abstract class MptStepBase : CryogenLineStepBase<MptParameters, MptMethodModel>
    {
        internal MptStepBase(CoreBase core, MptParameters parameters, string id) : base(core, parameters, id)
        {
        }
    }
}
