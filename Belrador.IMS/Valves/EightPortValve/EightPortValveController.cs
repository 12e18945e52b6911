/*
 * Gives the one-way move logic a controller typed to EightPortValveParametersModel; everything
 * else comes from OneWayValveControllerBase.
 */
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.EightPortValve
{
    /// <summary>
    /// The 7200 stream select valve.
    /// </summary>
    public sealed class EightPortValveController : OneWayValveControllerBase
    {
        public EightPortValveController(EightPortValveParametersModel parameters) : base(parameters)
        {
        }
    }
}
