/*
 * Exposes the E7032D pressure sensors P1 and P2 by name. The bulk methods act on every pressure
 * sensor that the component set returns, not only these two. Calibration follows a load-then-apply
 * pattern, handling gain before zero for each sensor.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// This file holds the E7032D Pressure sensors
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DPressureSensors : I7032DPressureSensors
    {
        private readonly IUnicardComponents _UnicardController;

        public E7032DPressureSensors(IUnicardComponents unicardController)
        {
            _UnicardController = unicardController;
        }

        /// <summary>
        /// Each access does a fresh lookup under the key "P1". The same applies to P2 below.
        /// </summary>
        public ICalibration<double> P1 => _UnicardController.GetPressureSensor("P1");

        public ICalibration<double> P2 => _UnicardController.GetPressureSensor("P2");

        public void Refresh()
        {
            // This walks whatever GetPressureSensors returns, so sensors beyond P1 and P2 are
            // refreshed too.
            foreach (var lComponent in _UnicardController.GetPressureSensors())
            {
                lComponent.Refresh();
            }
        }

        public void LoadAllCalibrationSetpoints()
        {
            foreach (var lComponent in _UnicardController.GetPressureSensors())
            {
                // Gain is loaded before Zero for each sensor, and the same order is used again
                // when applying.
                lComponent.Gain.LoadSetpoint();
                lComponent.Zero.LoadSetpoint();
            }
        }

        /// <summary>
        /// This pushes the loaded setpoints, so it normally follows LoadAllCalibrationSetpoints.
        /// </summary>
        public void ApplyAllCalibrationSetpoints()
        {
            foreach (var lComponent in _UnicardController.GetPressureSensors())
            {
                lComponent.Gain.ApplySetpoint();
                lComponent.Zero.ApplySetpoint();
            }
        }
    }
}
