/*
 * Wraps the two E7032D voltage sensors, Stream and Loop. Unlike the pressure-sensor model, every
 * bulk method names these two sensors directly instead of enumerating the component set.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using System.Diagnostics.CodeAnalysis;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// This file holds the E7032D Voltage sensors
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class E7032DVoltageSensors : I7032DVoltageSensors, IRefreshable
    {
        private readonly IUnicardComponents _UnicardComponents;

        public E7032DVoltageSensors(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        /// <summary>
        /// Each use of Stream or Loop repeats the lookup, so each bulk method below does four
        /// lookups.
        /// </summary>
        public ICalibration<double> Stream => _UnicardComponents.GetVoltageSensor("Stream");

        public ICalibration<double> Loop => _UnicardComponents.GetVoltageSensor("Loop");

        /// <summary>
        /// Gain is loaded before Zero for each sensor. ApplyAllZeroGainSetpoints then pushes these
        /// values in the same order.
        /// </summary>
        public void LoadAllZeroGainSetpoints()
        {
            Stream.Gain.LoadSetpoint();
            Stream.Zero.LoadSetpoint();

            Loop.Gain.LoadSetpoint();
            Loop.Zero.LoadSetpoint();
        }

        public void ApplyAllZeroGainSetpoints()
        {
            Stream.Gain.ApplySetpoint();
            Stream.Zero.ApplySetpoint();

            Loop.Gain.ApplySetpoint();
            Loop.Zero.ApplySetpoint();
        }

        /// <summary>
        /// Refreshes only Stream and Loop. Any other voltage sensors in the component set are
        /// untouched.
        /// </summary>
        public void Refresh()
        {
            Stream.Refresh();
            Loop.Refresh();
        }
    }
}
