namespace Belrador.Instruments.AutoSamplers.Rotary.Legacy
{
    /// <summary>
    /// Interface for all / any Transfer Line Rotary AS temperature zone Instruments
    /// </summary>
    internal interface ITransferLine
    {
        /// <summary>
        /// Returns the current temp of the temp zone as a double
        /// </summary>
        double TransferLine { get; }

        /// <summary>
        /// Get / Sets the max heater power for the temp zone as a byte
        /// </summary>
        byte TransferLineHeaterMax { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone gain as an integer
        /// </summary>
        int TransferLineGain { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone setpoint as a double
        /// </summary>
        double TransferLineSetpoint { get; set; }

        /// <summary>
        /// Returns / Sets the temp zone zero as an integer
        /// </summary>
        int TransferLineZero { get; set; }
    }
}
