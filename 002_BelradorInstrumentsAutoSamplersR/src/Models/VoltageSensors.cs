/*
 * Wraps the single encoder voltage sensor. The class is internal and exposes the sensor by name,
 * and Refresh re-reads it.
 */
using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This model holds the voltage sensors for the Instrument
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal sealed class VoltageSensors : IVoltageSensors, IRefreshable
    {

        private readonly IUnicardComponents _UnicardComponents;

        internal VoltageSensors(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        /// <summary>
        /// A fresh lookup under the key "EncoderVoltage" on every access.
        /// </summary>
        public ICalibration<double> EncoderVoltage => _UnicardComponents.GetVoltageSensor("EncoderVoltage");

        public void Refresh()
        {
            // Refreshes only this sensor. Other voltage sensors in the component set are not
            // touched.
            EncoderVoltage.Refresh();
        }
    }
}
