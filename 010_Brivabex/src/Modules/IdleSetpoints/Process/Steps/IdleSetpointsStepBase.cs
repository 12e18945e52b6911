/*
 * Base for idle-setpoint steps: it forwards core, parameters and name to StepBase, switches off
 * the heater safety trip check, and exposes the parameters' temperatures to subclasses.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.IdleSetpoints.Process.Parameters;
using Brivabex.Modules.Temperatures.Models;

namespace Brivabex.Modules.IdleSetpoints.Process.Steps;

internal abstract class IdleSetpointsStepBase: StepBase<IdleParameters>
{
    internal IdleSetpointsStepBase(CoreBase core, IdleParameters parameters, string name) : base(core, parameters, name)
    {
        // Every derived step's constructor runs this, so the check stays disabled in each of them.
        DisableHeaterSafetyTripCheck = true;
    } // END CONSTRUCTORS

    protected TemperaturesModel Temperatures => Parameters.Temperatures;
}
