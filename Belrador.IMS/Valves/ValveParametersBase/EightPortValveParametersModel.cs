/*
 * Adds nothing to ValveParametersModel; the type lets EightPortValveController insist on
 * eight-port parameters.
 */
using Belrador.IMS.Controllers;

namespace Belrador.IMS.Valves.ValveParametersBase
{
    public class EightPortValveParametersModel : ValveParametersModel
    {
        public EightPortValveParametersModel(string name, IMSController controller, string logDirectory)
            : base(name, controller, logDirectory)
        {
        }
    }
}
