/*
 * Returns a SixteenPortValveController for any parameters, typed as OneWayValveControllerBase so
 * callers see only the one-way API.
 */
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves
{
    public static class ValveControllerFactory
    {
        public static OneWayValveControllerBase CreateOneWayValveController(ValveParametersModel parameters)
        {
            return new SixteenPortValveController(parameters);
        }
    }
}
