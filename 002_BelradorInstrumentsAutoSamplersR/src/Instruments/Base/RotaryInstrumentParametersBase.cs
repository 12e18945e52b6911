/*
 * Holds the values a rotary instrument needs when it is built. The base instrument takes the event
 * aggregator, board number and Unicard port for its controller, plus the rotary type, log
 * directory and position view model. Instrument7032D passes the calibration and settings paths to
 * its map. All values are stored as given, without checks, and cannot change afterwards.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base
{
    public abstract class RotaryInstrumentParametersBase
    {
        /// <summary>
        /// When logDirectory is omitted, the default folder in the signature is used; a caller that
        /// passes null explicitly stores null.
        /// </summary>
        public RotaryInstrumentParametersBase(RotaryInletTypes rotaryType, IEventAggregator eventAggregator, string calibrationPath, string settingsPath, string instrumentName, byte boardNumber, byte unicardComport, PositionViewModelBase positionViewModel, string logDirectory = "C:\\SmartLabs\\Data\\RotaryAutoSamplers\\Logs\\")
        {
            RotaryType = rotaryType;
            EventAggregator = eventAggregator;
            CalibrationPath = calibrationPath;
            SettingsPath = settingsPath;
            InstrumentName = instrumentName;
            BoardNumber = boardNumber;
            UnicardComport = unicardComport;
            PositionViewModel = positionViewModel;
            LogDirectory = logDirectory;
        }

        public byte BoardNumber { get; }
        public string CalibrationPath { get; }
        public string SettingsPath { get; }
        public RotaryInletTypes RotaryType { get; }
        public IEventAggregator EventAggregator { get; }
        public string InstrumentName { get; }
        public PositionViewModelBase PositionViewModel { get; }
        public byte UnicardComport { get; }
        public string LogDirectory { get; }
    }
}
