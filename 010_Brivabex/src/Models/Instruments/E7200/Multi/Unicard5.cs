/*
 * Drives board 5 on its serial port with the Map5 channel map through the base Unicard controller.
 * Setup mirrors board 4: inverted solenoids, GC ready contact type from the configuration, start
 * bits on byte 8, a heater config for Trap2 and safety limits on four zones, with Reservoir set up
 * as a pressure sensor of range 15. A configuration handler applies the contact type again
 * whenever GCType changes.
 */
using Belrador.Common.Extensions;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;
using System.ComponentModel;
using Paths = Brivabex.Infrastructure.Directories.Paths;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal sealed class Unicard5 : UnicardController<Map5>
    {
        #region Fields

        /// <summary>
        /// Switches the safeties of all four zones below together.
        /// </summary>
        private const bool ENABLE_SAFETIES = true;
        private const bool VERBOSE_DEBUG_OUTPUT = false;

        private readonly ConfigurationSub _Configuration;

        #endregion

        #region Constructor
        public Unicard5(IEventAggregator eventAggregator, Byte comport, ConfigurationSub configuration)
           : base(eventAggregator, new Map5(), 5, comport)
        {
            SetIsSolenoidsInversed(true);
            // The initial contact type; the handler below keeps it current.
            SetGCReadyContactType(configuration.GCType.GetContactType());
            SetIgnoreGCOut1Shutdown(true);
            // As on board 4, byte 8 carries the (aux) start bits.
            SetIsMPOSBitsEnabled(true);

            // Reservoir is mapped to an analog input key, which is flagged as a pressure sensor
            // and given range 15 here, where board 4's System sensor uses range 50.
            ConfigureAnalogIn("Reservoir").SetIsPressureSensor(true);
            ConfigureAnalogIn("Reservoir").SetSensorRange(15);

            // Same heater values as Trap1 on board 4.
            ConfigureTemperatureZone("Trap2").SetHeaterConfig(new Belrador.SL2.Models.HeaterConfig(false, -320.0, 10.0, 50.0));

            var location = Paths.Current.Logs;

            // Limits match the board 4 counterparts: Trap2 -200 to 260 with 1 minute, M2BulkHead
            // -20 to 200 with 30 s, FrontRotary -20 to 165 with 2 minutes, SampleTransferLine -20
            // to 150 with 5 minutes.
            ConfigureTemperatureZone("Trap2").SetSafetyConfig(new Belrador.SL2.Models.SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -200, newHigh: 260, SafetyTimeLimit: TimeSpan.FromMinutes(1),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("M2BulkHead").SetSafetyConfig(new Belrador.SL2.Models.SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 200, SafetyTimeLimit: TimeSpan.FromSeconds(30),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("FrontRotary").SetSafetyConfig(new Belrador.SL2.Models.SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 165, SafetyTimeLimit: TimeSpan.FromMinutes(2),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("SampleTransferLine").SetSafetyConfig(new Belrador.SL2.Models.SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 150, SafetyTimeLimit: TimeSpan.FromMinutes(5),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            _Configuration = configuration;
            // The handler reads _Configuration, so the field is set first.
            _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }
        #endregion

        #region Event Driven Methods

        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name, including a null or empty one, leaves the contact type
            // unchanged.
            if (e.PropertyName == nameof(ConfigurationSub.GCType))
                SetGCReadyContactType(_Configuration.GCType.GetContactType());
        }

       #endregion
    }
}
