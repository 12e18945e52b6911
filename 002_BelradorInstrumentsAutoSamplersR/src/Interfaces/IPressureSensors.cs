using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    /// <summary>
    /// Read access to the calibrated canister pressure sensor.
    /// </summary>
    internal interface IPressureSensors
    {
        /// <summary>
        /// Returns calibrated canister pressure P1 in psi absolute
        /// </summary>
        ICalibration<double> Pressure1 { get; }
    }
}
