using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves
{
    /// <summary>
    /// The stream valve of the rotary autosamplers.
    /// </summary>
    public sealed class SixteenPortValveController : OneWayValveControllerBase
    {
        public SixteenPortValveController(ValveParametersModel parameters) : base(parameters)
        {
        }
    }
}
