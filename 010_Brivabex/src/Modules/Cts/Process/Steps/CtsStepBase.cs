/*
 * Base class for the CTS process steps. It binds the line-step base to the CTS parameter and
 * method model types and passes each step's id through. It also adds a helper that disables the
 * 7200 trap 2 setpoint alias.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal abstract class CtsStepBase : CtsLineStepBase<CtsParameters, CtsMethodModel>
    {
        #region CONSTRUCTOR
        internal CtsStepBase(CoreBase core, CtsParameters parameters, string id) : base(core, parameters, id) { }
        #endregion

        #region COMMON METHODS
        protected void DisableTrap2SetpointAlias()
        { Instrument.Instrument7200.TemperatureZones.Trap2.Controller.DisableSetpointAlias(); }

        #endregion
    }
}
