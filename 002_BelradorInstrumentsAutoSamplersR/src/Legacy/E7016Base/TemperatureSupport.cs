/*
 * Compares a heater reading against its shutoff limits, where reaching a limit counts as being
 * past it.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy.E7016Base
{
    internal static class TemperatureSupport
    {
        /// <summary>
        /// Returns true when heaterActual &gt;= highShutoff. For example, 150 against 150 gives
        /// true, and 149.9 gives false.
        /// </summary>
        public static bool IsHeaterAboveSafeTemperature(double heaterActual, double highShutoff)
        {
            var safe = true;

            if (heaterActual < highShutoff)
            {
                safe = false;
            }

            return safe;
        }

        /// <summary>
        /// Returns true when heaterActual &lt;= lowShutoff. For example, 10 against 10 gives true,
        /// and 10.1 gives false.
        /// </summary>
        public static bool IsHeaterBelowSafeTemperature(double heaterActual, double lowShutoff)
        {
            var safe = true;

            if (heaterActual > lowShutoff)
            {
                safe = false;
            }

            return safe;
        }
    }
}
