/*
 * Map base that returns the calibration and settings paths given to its constructor and exposes
 * three temperature zones, each tied by SetMapItemKey to a numbered hardware zone and a name.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base
{
    public abstract class RotaryMapBase : MapBase, ITemperatureZones
    {
        string _CalibrationPath;
        string _SettingsPath;

        public RotaryMapBase(string calibrationPath, string settingsPath)
        {
            _CalibrationPath = calibrationPath;
            _SettingsPath = settingsPath;
        }

        public override string CalibrationPath { get { return _CalibrationPath; } }

        public override string SettingsPath { get { return _SettingsPath; } }

        /// <summary>
        /// The keys are not in numeric order: RotaryValve uses zone 1, TransferLine zone 3 and
        /// Sample zone 4. Instrument7032D configures its zones by these same names.
        /// </summary>
        public ITemperatureZone<double> RotaryValve
        {
            get { return SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1", "RotaryValve"); }
        }

        public ITemperatureZone<double> Sample
        {
            get { return SetMapItemKey<ITemperatureZone<double>>("TemperatureZone4", "Sample"); }
        }

        public ITemperatureZone<double> TransferLine
        {
            get { return SetMapItemKey<ITemperatureZone<double>>("TemperatureZone3", "TransferLine"); }
        }
    }
}
