/*
 * Declares six-, eight- and ten-port two-way valve controllers that only forward their
 * TwoWayValveParametersModel to TwoWayValveControllerBase. All behaviour lies in that base, and
 * the sealed types differ by name alone.
 */
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.TwoWayValves
{
    public sealed class TwoWaySixPortValveController : TwoWayValveControllerBase
    {
        public TwoWaySixPortValveController(TwoWayValveParametersModel parameters) : base(parameters)
        {
        }
    }

    public sealed class TwoWayEightPortValveController : TwoWayValveControllerBase
    {
        public TwoWayEightPortValveController(TwoWayValveParametersModel parameters) : base(parameters)
        {
        }
    }

    public sealed class TwoWayTenPortValveController : TwoWayValveControllerBase
    {
        public TwoWayTenPortValveController(TwoWayValveParametersModel parameters) : base(parameters)
        {
        }
    }
}
