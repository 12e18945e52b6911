using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// Both pressures are absolute, so they read about atmospheric with nothing connected, not
    /// zero.
    /// </summary>
    public interface I7032DPressureSensors
    {
        /// <summary>
        /// Returns calibrated canister pressure P1 in psi absolute
        /// </summary>
        ICalibration<double> P1 { get; }

        /// <summary>
        /// Returns calibrated cryofocuser pressure P2 in psi absolute
        /// </summary>
        ICalibration<double> P2 { get; }
    }
}
