using Belrador.SL2.Interfaces;


namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    /// <summary>
    /// Consumers must treat -220 as no assembly, not as a real reading; it matches
    /// HEATER_SETPOINT_OFF and lies far below the -20 low shutoff.
    /// </summary>
    public interface ITemperatureZones
    {
        /// <summary>
        /// Returns the current temperature of the rotaryvalve heater assembly if assembly present, otherwise returns -220C
        /// </summary>
        ITemperatureZone<double> RotaryValve { get; }

        /// <summary>
        /// Returns the current temperature of the sample heater assembly if assembly present, otherwise returns -220C
        /// </summary>
        ITemperatureZone<double> Sample { get; }

        /// <summary>
        /// Returns the current temperature of the transferline heater assembly if assembly present, otherwise returns -220C
        /// </summary>
        ITemperatureZone<double> TransferLine { get; }
    }
}
