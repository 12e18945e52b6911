using System.Diagnostics.CodeAnalysis;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models
{
    /// <summary>
    /// This class holds all of the Pressure Sensors for the Unicord
    ///
    ///To use this, call it with "using E7016C";
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class PressureSensors : IPressureSensors, IRefreshable
    {
        private readonly IUnicardComponents _UnicardComponents;

        internal PressureSensors(IUnicardComponents unicardComponents)
        {
            _UnicardComponents = unicardComponents;
        }

        /// <summary>
        /// A fresh lookup runs on each access; nothing is cached.
        /// </summary>
        public ICalibration<double> Pressure1 => _UnicardComponents.GetPressureSensor("Pressure1");

        /// <summary>
        /// Only Pressure1 is refreshed.
        /// </summary>
        public void Refresh()
        {
            Pressure1.Refresh();
        }
    }
}
