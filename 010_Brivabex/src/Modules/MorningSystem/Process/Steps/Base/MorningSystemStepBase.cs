/*
 * Common base for morning-system steps: fixes the parameter type to MorningSystemParameters and
 * passes core, parameters and step name to StepBase.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.MorningSystem.Process.Parameters;

namespace Brivabex.Modules.MorningSystem.Process.Steps.Base
{
    internal abstract class MorningSystemStepBase : StepBase<MorningSystemParameters>
    {
        internal MorningSystemStepBase(CoreBase core, MorningSystemParameters parameters, string name) : base(core, parameters, name)
        { }
    }
}
