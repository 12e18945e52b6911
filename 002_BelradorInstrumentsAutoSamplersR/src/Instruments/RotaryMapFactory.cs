#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments
{
    /// <summary>
    /// Deals with the RotaryMap classes that are specific to a specific instrument.
    /// </summary>
    public static class RotaryMapFactory
    {
        /// <summary>
        /// Creates the specified instrument parameters.
        /// </summary>
        /// <param name="rotaryType">Type of the instrument.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <returns></returns>
        public static RotaryMapBase Create(RotaryInletTypes rotaryType, string calibrationPath, string settingsPath)
        {
            // Picks the instrument-specific map for the inlet type, which names the board items
            // that model uses.
            switch (rotaryType)
            {
                case RotaryInletTypes.E7016CA2:
                    return new Instrument7016CA2Map(calibrationPath, settingsPath);
                case RotaryInletTypes.E7016D:
                    return new Instrument7016DMap(calibrationPath, settingsPath);
                case RotaryInletTypes.E7032:
                    return new Instrument7032Map(calibrationPath, settingsPath);
                // Any type without a case here, Error included, gets a DisabledRotaryMap, so
                // callers never receive null.
                default:
                    return new DisabledRotaryMap(calibrationPath, settingsPath);
            }
        }
    }
}
