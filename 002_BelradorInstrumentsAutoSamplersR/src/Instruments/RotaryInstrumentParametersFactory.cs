#region

using Belrador.Common.Enums;
using Belrador.Common.Modules.SplashScreen;
using Belrador.Ftdi;
using Belrador.Ftdi.Legacy;
using Belrador.Ftdi.Legacy.Utils;
using Belrador.IMS.Valves;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Prism.Events;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments
{
    /// <summary>
    /// Deals with the RotaryMap classes that are specific to a specific instrument.
    /// </summary>
    public static class RotaryInstrumentParametersFactory
    {
        #region Public methods

        /// <summary>
        /// Creates the specified instrument parameters.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="twoWayValveType">Type of the two WAY valve.</param>
        /// <param name="gcType">Type of the gc.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <param name="iMSRunCurrent">The IMS run current.</param>
        /// <returns></returns>
        public static RotaryInstrumentParametersBase Create(IEventAggregator eventAggregator,
            ConfigurationItem configuration,
            string calibrationPath,
            string settingsPath,
            byte boardNumber,
            ValveControllerType twoWayValveType = ValveControllerType.NullValveController,
            GCType gcType = GCType.Error,
            string logDirectory = "C:\\SmartLabs\\Data\\RotaryAutoSamplers\\Logs\\",
            byte iMSRunCurrent = 60)
        {
            // With no configuration, this returns a disabled inlet and ignores the logDirectory
            // argument in favour of the fixed default path.
            if (configuration == null)
                return CreateDisabledRotaryParameters(calibrationPath, settingsPath, boardNumber, "C:\\SmartLabs\\Data\\RotaryAutoSamplers\\Logs\\");

            // The position view model is built before the switch, so every enabled model gets one
            // made for its inlet type and board.
            var positionViewModel = PositionViewModelFactory.Create(eventAggregator, configuration.InletType, boardNumber);

            // Each enabled model gets its own parameters type with the port set it needs. An
            // unlisted type falls back to a disabled inlet.
            switch (configuration.InletType)
            {
                case RotaryInletTypes.E7016CA2:
                    return Create7016CA2Parameters(eventAggregator, configuration, calibrationPath, settingsPath, boardNumber, positionViewModel, logDirectory);
                case RotaryInletTypes.E7016D:
                    return Create7016DParameters(eventAggregator, configuration, calibrationPath, settingsPath, boardNumber, positionViewModel, logDirectory);
                case RotaryInletTypes.E7032:
                    return Create7032Parameters(eventAggregator, configuration, calibrationPath, settingsPath, boardNumber, positionViewModel, logDirectory);
                case RotaryInletTypes.E7032D:
                    // Only the 7032D takes the two-way valve type, GC type and IMS run current, so
                    // the other models ignore those arguments.
                    return Create7032DParameters(eventAggregator, configuration, calibrationPath, settingsPath, boardNumber, positionViewModel, twoWayValveType, gcType, logDirectory, iMSRunCurrent);
                default:
                    return CreateDisabledRotaryParameters(calibrationPath, settingsPath, boardNumber, logDirectory);
            }
        }

        /// <summary>
        /// Creates the disabled rotary parameters.
        /// </summary>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <returns></returns>
        public static DisabledRotaryParameters CreateDisabledRotaryParameters(string calibrationPath = "", string settingsPath = "", byte boardNumber = 0, string logDirectory = "C:\\SmartLabs\\Data\\RotaryAutoSamplers\\Logs\\")
        {
            // A disabled inlet gets no event aggregator and the Error inlet type, so its position
            // view model is not tied to a real model.
            var positionViewModel = PositionViewModelFactory.Create(null, RotaryInletTypes.Error, boardNumber);
            return new DisabledRotaryParameters(calibrationPath, settingsPath, boardNumber, positionViewModel, logDirectory);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the instrument parameters for the 7016CA2.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="positionViewModel">The position view model.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <returns></returns>
        private static Instrument7016CA2Parameters Create7016CA2Parameters(IEventAggregator eventAggregator, ConfigurationItem configuration, string calibrationPath, string settingsPath, byte boardNumber, PositionViewModelBase positionViewModel, string logDirectory)
        {
            // The status goes to the splash screen before the port search, because the device
            // search can take a moment at startup.
            SplashScreenHelper.ShowStartUpStatus($"Getting Unicard Board {boardNumber} 7016CA2 Comport ...");

            // Stays 0 if neither the override nor the search sets it.
            byte unicardComport = 0;

            // With override enabled, the configured port is used as is and no device search is
            // made.
            if (configuration.IsOverrideEnabled)
                unicardComport = configuration.UnicardComport;
            else
            {
                var deviceFinder = new FtdiDeviceFinder();
                // The device is found by the instrument name plus board number, so two boards of
                // the same model get separate ports.
                var ftdiResult = deviceFinder.FindUnicardDevice(configuration.InletType.GetInstrumentName(), boardNumber);
                unicardComport = ftdiResult.Comport;
            }

            return new Instrument7016CA2Parameters(eventAggregator, calibrationPath, settingsPath, configuration.InletType.GetInstrumentName(), boardNumber, unicardComport, positionViewModel, logDirectory);
        }

        /// <summary>
        /// Creates the instrument parameters for the 7016D.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="positionViewModel">The position view model.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <returns></returns>
        private static Instrument7016DParameters Create7016DParameters(IEventAggregator eventAggregator, ConfigurationItem configuration, string calibrationPath, string settingsPath, byte boardNumber, PositionViewModelBase positionViewModel, string logDirectory)
        {
            // Both ports start at 0, and each keeps 0 if the search returns no result for its
            // channel.
            byte valveComport = 0;
            byte unicardComport = 0;

            SplashScreenHelper.ShowStartUpStatus($"Getting Unicard Board {boardNumber} 7016D Comports ...");

            // Override takes both ports from configuration, and neither is checked against the
            // hardware.
            if (configuration.IsOverrideEnabled)
            {
                unicardComport = configuration.UnicardComport;
                valveComport = configuration.ValveComport;
            }
            else
            {
                var deviceFinder = new FtdiDeviceFinder();
                var ftdiResults = deviceFinder.Find7016DComports(configuration.InletType.GetInstrumentName(), boardNumber);

                // Port1 gives the unicard port and Port4 the valve port. Other ports in the
                // results are ignored, and a later match for the same port overwrites an earlier
                // one.
                foreach (var ftdiResult in ftdiResults)
                {
                    if (ftdiResult.PortSearched == Ports.Port1)
                        unicardComport = ftdiResult.Comport;

                    if (ftdiResult.PortSearched == Ports.Port4)
                        valveComport = ftdiResult.Comport;
                }
            }

            // The valve port fills the constructor's imsComport argument. Instrument7016D builds a
            // default IMS controller when this value is 0.
            return new Instrument7016DParameters(eventAggregator, calibrationPath, settingsPath, configuration.InletType.GetInstrumentName(), boardNumber, unicardComport, valveComport, positionViewModel, logDirectory);
        }

        /// <summary>
        /// Creates the instrument parameters for the 7032.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="positionViewModel">The position view model.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <returns></returns>
        private static Instrument7032Parameters Create7032Parameters(IEventAggregator eventAggregator, ConfigurationItem configuration, string calibrationPath, string settingsPath, byte boardNumber, PositionViewModelBase positionViewModel, string logDirectory)
        {
            // The 7032 needs only the unicard port, found the same way as for the 7016CA2.
            SplashScreenHelper.ShowStartUpStatus($"Getting Unicard Board {boardNumber} 7032 Comports ...");

            byte unicardComport = 0;

            if (configuration.IsOverrideEnabled)
                unicardComport = configuration.UnicardComport;
            else
            {
                var deviceFinder = new FtdiDeviceFinder();
                var ftdiResult = deviceFinder.FindUnicardDevice(configuration.InletType.GetInstrumentName(), boardNumber);
                unicardComport = ftdiResult.Comport;
            }
            return new Instrument7032Parameters(eventAggregator, calibrationPath, settingsPath, configuration.InletType.GetInstrumentName(), boardNumber, unicardComport, positionViewModel, logDirectory);
        }

        /// <summary>
        /// Creates the instrument parameters for the 7032D.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="calibrationPath">The calibration path.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="positionViewModel">The position view model.</param>
        /// <param name="twoWayValveType">Type of the two WAY valve.</param>
        /// <param name="gcType">Type of the gc.</param>
        /// <param name="logDirectory">The log directory.</param>
        /// <param name="iMSRunCurrent">The IMS run current.</param>
        /// <returns></returns>
        private static Instrument7032DParameters Create7032DParameters(IEventAggregator eventAggregator, ConfigurationItem configuration, string calibrationPath, string settingsPath, byte boardNumber, PositionViewModelBase positionViewModel, ValveControllerType twoWayValveType, GCType gcType, string logDirectory, byte iMSRunCurrent)
        {
            // All three ports start at 0 and are set either from overrides or from the FTDI
            // channel lookup.
            byte unicardComport = 0;
            byte valveComport = 0;
            byte twoWayValveComport = 0;

            SplashScreenHelper.ShowStartUpStatus($"Getting Unicard Board {boardNumber} 7032 Comports ...");

            // Override reads all three ports from configuration, including the two-way valve port.
            if (configuration.IsOverrideEnabled)
            {
                unicardComport = configuration.UnicardComport;
                valveComport = configuration.ValveComport;
                twoWayValveComport = configuration.TwoWayValveComport;
            }
            else
            {
                // The device name is fixed here rather than taken from GetInstrumentName, so the
                // lookup does not depend on the inlet type's display name. The board number is
                // part of it, so two 7032D boards get separate ports.
                var name = $"E7032H {boardNumber}";

                // Channel A gives the unicard port, C the valve port and D the two-way valve port.
                // Channel B is not used.
                unicardComport = BelradorFtdi.GetPortFor(name, FtdiChannel.A);
                valveComport = BelradorFtdi.GetPortFor(name, FtdiChannel.C);
                twoWayValveComport = BelradorFtdi.GetPortFor(name, FtdiChannel.D);
            }

            return new Instrument7032DParameters(eventAggregator, calibrationPath, settingsPath, configuration.InletType.GetInstrumentName(), boardNumber, unicardComport, valveComport, twoWayValveComport, positionViewModel, twoWayValveType, gcType, logDirectory, iMSRunCurrent);
        }

        #endregion
    }
}
