/*
 * Fixed defaults for the Millionaire model: a GC flow rate, a loop size and a loop valve type
 * label given as text.
 */
using Brivabex.Infrastructure.Constants;

namespace Brivabex.Modules.Configuration.Constants
{
    public static class MillionaireDefaults
    {
        public const double GC_FLOW_RATE = 1.5;
        public const double LOOP_SIZE = 0.1;
        public const string LOOP_VALVE_TYPE = "12-Position";
    }
}
