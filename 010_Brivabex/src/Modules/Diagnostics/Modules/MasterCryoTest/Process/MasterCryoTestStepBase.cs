/*
 * Common base for the master cryo test steps. It fixes the cryogen line step base to
 * MasterCryoTestParameters and MethodModel, so each step only supplies its id.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal abstract class MasterCryoTestStepBase : CryogenLineStepBase<MasterCryoTestParameters, MethodModel>
    {
        internal MasterCryoTestStepBase(CoreBase core, MasterCryoTestParameters parameters, string id) : base(core, parameters, id)
        { }
    }
}
