namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy
{
    /// <summary>
    /// Interface for all / any Sample Rotary AS temperature zone Instruments
    /// </summary>
    internal interface ISample
    {
        /// <summary>
        /// Returns the current temp of the temp zone as a double
        /// </summary>
        double Sample { get; }

        /// <summary>
        /// Get / Sets the max heater power for the temp zone as a byte
        /// </summary>
        byte SampleHeaterMax { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone gain as an integer
        /// </summary>
        int SampleGain { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone setpoint as a double
        /// </summary>
        double SampleSetpoint { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone zero as an integer
        /// </summary>
        int SampleZero { get; set; }
    }
}
