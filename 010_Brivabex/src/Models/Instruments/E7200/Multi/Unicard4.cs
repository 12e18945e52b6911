/*
 * Drives board 4 on its serial port through the base Unicard controller with a Map4 channel map.
 * The constructor sets board options, gives the System sensor range 50, gives Trap1 a heater
 * config and gives all four zones safety limits that log to the shared Logs folder. It then keeps
 * the GC ready contact type in step with the configured GC type by listening for changes on the
 * configuration object.
 */
using System;
using System.ComponentModel;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.Common;
using Belrador.Logging;
using Belrador.Common.Extensions;
using Paths = Brivabex.Infrastructure.Directories.Paths;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal sealed class Unicard4 : UnicardController<Map4>
    {
        #region Fields

        /// <summary>
        /// Passed as SetSafetiesEnabled for all four zones below, so one edit switches safeties for
        /// the whole board.
        /// </summary>
        private const bool ENABLE_SAFETIES = true;
        private const bool VERBOSE_DEBUG_OUTPUT = false;

        private readonly ConfigurationSub _Configuration;

        #endregion

        #region Constructor
        public Unicard4(IEventAggregator eventAggregator, Byte comport, ConfigurationSub configuration)
            :base(eventAggregator, new Map4(), 4, comport)
        {
            SetIsSolenoidsInversed(true);
            // Reads the configured GC type once here; later changes arrive through the handler
            // below.
            SetGCReadyContactType(configuration.GCType.GetContactType());
            SetIgnoreGCOut1Shutdown(true);
            // No multi-position valve on this board: output byte 8 carries the GC start bits
            // themselves, not the valve table's entry for position 0 (which is 0).
            SetIsMPOSBitsEnabled(true);

            // System is the logical name Map4 gives PressureSensors1.
            ConfigurePressureSensor("System").SetSensorRange(50);
            // The same values Unicard6 passes as HeaterEnable: false and SetPointTemperature:
            // -320.0, followed by 10.0 and 50.0.
            ConfigureTemperatureZone("Trap1").SetHeaterConfig(new HeaterConfig(false, -320.0, 10.0, 50.0));

            var location = Paths.Current.Logs;

            // All four zones share the differential settings and differ in limits: Trap1 -200 to
            // 260 with a 1 minute time limit, M1BulkHead -20 to 200 with 30 s, BackRotary -20 to
            // 165 with 2 minutes, GCTransferLine -20 to 150 with 5 minutes.
            ConfigureTemperatureZone("Trap1").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -200, newHigh: 260, SafetyTimeLimit: TimeSpan.FromMinutes(1),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("M1BulkHead").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 200, SafetyTimeLimit: TimeSpan.FromSeconds(30),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("BackRotary").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 165, SafetyTimeLimit: TimeSpan.FromMinutes(2),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            ConfigureTemperatureZone("GCTransferLine").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: ENABLE_SAFETIES, newLow: -20, newHigh: 150, SafetyTimeLimit: TimeSpan.FromMinutes(5),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: location, SafetyLogThrottleSeconds: 30));

            _Configuration = configuration;
            // The field is assigned before subscribing, since the handler reads _Configuration.
            _Configuration.PropertyChanged += _Configuration_PropertyChanged;
        }

        

        #endregion

        #region Event Driven Methods

        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a GCType change updates the contact type; an event with a null or empty
            // property name, as sent for all-properties changes, does not match and changes
            // nothing.
            if (e.PropertyName == nameof(ConfigurationSub.GCType))
                SetGCReadyContactType(_Configuration.GCType.GetContactType());
        }

        #endregion
    }
}
