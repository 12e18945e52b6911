using Belrador.Common;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
	/// <summary>
	/// Scientific extensions.
	/// </summary>
	public static class ScientificExtensions
	{
		/// <summary>
		/// Celsius to kelvins.
		/// </summary>
		/// <returns>The kelvins.</returns>
		/// <param name="celsius">Celsius.</param>
		public static double CelsiusToKelvins(this double celsius)
		{
			// Thin wrapper so conversions can be chained on a double, for example
			// 25.0.CelsiusToKelvins().
			return Conversions.CelsiusToKelvins(celsius);
		}

        /// <summary>
        /// Kelvinses to celsius.
        /// </summary>
        /// <returns>The celsius.</returns>
        /// <param name="kelvin">Kelvin.</param>
		public static double KelvinsToCelsius(this double kelvin)
		{
			return Conversions.KelvinsToCelsius(kelvin);
		}
	}
}
