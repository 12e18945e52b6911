namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy
{
    /// <summary>
    /// Interface for all / any Rotary AS temperature zone Instruments
    /// </summary>
    internal interface IRotaryValve
    {
        /// <summary>
        /// Returns the current temp of the temp zone as a double
        /// </summary>
        double RotaryValve { get; }

        /// <summary>
        /// Get / Sets the max heater power for the temp zone as a byte
        /// </summary>
        byte RotaryValveHeaterMax { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone gain as an integer
        /// </summary>
        int RotaryValveGain { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone setpoint as a double
        /// </summary>
        double RotaryValveSetpoint { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone zero as an integer
        /// </summary>
        int RotaryValveZero { get; set; }
    }
}
