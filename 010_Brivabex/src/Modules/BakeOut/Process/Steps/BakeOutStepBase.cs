/*
 * Shared base for the bake-out steps: it binds StepBase to ProcessParameters and exposes the
 * parameters' temperature model, so each step reads its bake-out and idle setpoints from one
 * place.
 */
namespace Brivabex.Modules.BakeOut.Process.Steps
{
    using Brivabex.Infrastructure.Models.Steps.Base;
    using Brivabex.Modules.BakeOut.Process.Parameters;

    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.Temperatures.Models;

    internal abstract class BakeOutStepBase : StepBase<ProcessParameters>
    {
        protected TemperaturesModel TemperaturesModel => this.Parameters.TemperaturesModel;

        internal BakeOutStepBase(
            CoreBase core,
            ProcessParameters parameters,
            string name)
            : base(core, parameters, name)
        {
        }
    }
}
