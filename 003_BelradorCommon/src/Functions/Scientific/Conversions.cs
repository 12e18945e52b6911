namespace Belrador.Common.Functions.Scientific
{
    /// <summary>
    /// Offset-only temperature conversions; the 273.15 constant must stay the same in both
    /// directions so a round trip returns the input.
    /// </summary>
    public static class Conversions
    {
        /// <summary>
        /// Convert Celsius to Kelvins
        /// 
        /// (Kelvins - 273.15) = Celsius
        /// Example: Celsius = 25 + 273.15 = 298.15
        /// </summary>
        public static double CelsiusToKelvins(double celsius)
        {
            // For example, 25 °C gives 298.15 K.
            return celsius + 273.15;
        }

        /// <summary>
        /// Convert Kelvin to Celsius
        /// 
        /// (Kelvins - 273.15) = Celsius
        /// Example: Kelvin = 298.15 - 273.15 = 25
        /// </summary>
        public static double KelvinsToCelsius(double kelvin)
        {
            return kelvin - 273.15;
        }
    }
}
