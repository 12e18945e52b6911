/*
 * Formats a status line such as "Heater 150 (200)°C", with both numbers rounded to whole degrees.
 */
namespace Belrador.Common.Functions.Formats.Status
{
    public static class Temperatures
    {
        public static string Format(string message, double actual, double setpoint)
        {
            return string.Format("{0} {1} ({2})°C", message, actual.ToString("N0"), setpoint.ToString("N0"));
        }
    }
}
