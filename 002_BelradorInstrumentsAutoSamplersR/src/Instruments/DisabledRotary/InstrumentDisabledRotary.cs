#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.SL2.Models;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary
{
    /// <summary>
    /// Stands in for a real inlet: movement always reports success and Refresh does nothing.
    /// </summary>
    public sealed class InstrumentDisabledRotary : RotaryInstrumentBase<DisabledRotaryMap>
    {
        public InstrumentDisabledRotary(DisabledRotaryParameters parameters, bool isTestMode = false) : base(parameters, new DisabledRotaryMap(parameters.CalibrationPath, parameters.SettingsPath), isTestMode)
        {
            //Empty
        }

        #region RotaryInstrumentBase

        /// <summary>
        /// Always reports success so sequences run unchanged without an inlet.
        /// </summary>
        public override bool GotoPosition(E7016Positions position)
        {
            return true;
        }

        protected override void ConfigureTemperatureZones()
        {
            // The fixed path is used instead of LogDirectory.
            var fakeLogDirectory = "C:\\SmartLabs\\Data\\RotaryAutoSamplers\\Logs\\";
            // Unlike the enabled models, temperature limiting is on for every zone here.
            var temperatureLimitEnabled = true;

            ConfigureTemperatureZone("RotaryValve").SetSafetyConfig(new SafetyConfig(true, -20, 150, System.TimeSpan.FromSeconds(90), 2, 5, 3.75, temperatureLimitEnabled, true, fakeLogDirectory)); //Sufficient upon disablement, as it is feasible to swap the Sum40 inlet for an Aero300 autosampler on-the-fly.
            ConfigureTemperatureZone("Sample").SetSafetyConfig(new SafetyConfig(true, -20, 150,2, 5, 40, 3.75, temperatureLimitEnabled, true, fakeLogDirectory, 0)); //Room temp is acceptable for storing supplies - do not refresh temperatures, because you will only throw off temperature control before GC analysis on instruments using an Aero300 replacement.
            ConfigureTemperatureZone("TransferLine").SetSafetyConfig(new SafetyConfig(true, -20, 150, System.TimeSpan.FromSeconds(90), 2, 5, 3.75, temperatureLimitEnabled, true, fakeLogDirectory)); //Sufficient upon disablement, as it is feasible to swap the Sum40 inlet for an Aero300 autosampler on-the-fly.
        }

        /// <summary>
        /// Left empty, so no board items are polled and the base refresh is never called.
        /// </summary>
        public override void Refresh()
        {
            //Empty
        }

        #endregion
    }
}
