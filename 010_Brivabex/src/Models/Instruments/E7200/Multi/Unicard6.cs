/*
 * Drives board 6 with the Map6 channel map: it inverts the solenoids, sets the Stream, Trap and
 * Loop inputs as voltage sensors with gain 1220 and zero 1, and sets CryoTrap1 and CryoTrap2 to
 * Ambient. CryoTrap3 and C2Trap depend on the configured 7200 type, so they are set up at the end
 * of the constructor and again each time E7200Value changes. With Is7200CtsC2, CryoTrap3 becomes a
 * Temperature zone with safeties and C2Trap gets heater and safety configs; otherwise both lose
 * their safeties and CryoTrap3 turns Ambient.
 */
using System;
using System.ComponentModel;
using Belrador.Common.Extensions;
using Belrador.SL2.Controllers;
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Paths = Brivabex.Infrastructure.Directories.Paths;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal sealed class Unicard6 : UnicardController<Map6>
    {
        #region Fields

        private const bool ENABLE_SAFETIES = true;
        private const bool VERBOSE_DEBUG_OUTPUT = false;

        private readonly ConfigurationSub _Configuration;

        #endregion

        #region Constructor
        public Unicard6(IEventAggregator eventAggregator, Byte comport, ConfigurationSub configuration)
           : base(eventAggregator, new Map6(), 6, comport)
        {
            // Unlike boards 4 and 5, this board sets no GC contact type, no GC out shutdown option
            // and no start-bit option.
            SetIsSolenoidsInversed(true);

            ConfigureAnalogIn("Stream").SetIsVoltageSensor(true);
            ConfigureAnalogIn("Trap").SetIsVoltageSensor(true);
            ConfigureAnalogIn("Loop").SetIsVoltageSensor(true);

            // Gain and zero are set on each input after all three have been flagged as voltage
            // sensors.
            GetAnalogIn("Stream").Gain.SetValue(1220);
            GetAnalogIn("Stream").Zero.SetValue(1);

            GetAnalogIn("Trap").Gain.SetValue(1220);
            GetAnalogIn("Trap").Zero.SetValue(1);

            GetAnalogIn("Loop").Gain.SetValue(1220);
            GetAnalogIn("Loop").Zero.SetValue(1);

            ConfigureTemperatureZone("CryoTrap1").SetTemperatureZoneType(TemperatureZoneTypes.Ambient);
            ConfigureTemperatureZone("CryoTrap2").SetTemperatureZoneType(TemperatureZoneTypes.Ambient);

            // _Configuration must be set before ConfigureTrap3 and ConfigureC2Trap below, which
            // read E7200Value through it; calling them first would throw on a null field.
            _Configuration = configuration;
            _Configuration.PropertyChanged += _Configuration_PropertyChanged;

            ConfigureTrap3();
            ConfigureC2Trap();
        }
        #endregion

        #region Event Driven Methods

        private void _Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only E7200Value triggers reconfiguration; GCType changes are ignored on this board.
            if (e.PropertyName == nameof(ConfigurationSub.E7200Value))
            {
                ConfigureTrap3();
                ConfigureC2Trap();
            }
        }

        #endregion
        #region Configure Methods

        private void ConfigureTrap3()
        {
            // Example: E7200Value Is7200CtsC2 takes the C2 path; any other value, including a
            // later switch away from it, takes the cryo path.
            if (_Configuration.E7200Value == E7200Types.Is7200CtsC2)
                ConfigureC2Trap3();
            else
                ConfigureCryoTrap3();
        }

        private void ConfigureCryoTrap3()
        {
            // Safeties off and Ambient type for any instrument other than Is7200CtsC2.
            ConfigureTemperatureZone("CryoTrap3").SetSafetyConfig(new SafetyConfig(false));
            ConfigureTemperatureZone("CryoTrap3").SetTemperatureZoneType(TemperatureZoneTypes.Ambient);
        }

        private void ConfigureC2Trap3()
        {
            // Limits -20 to 240 with a 60 s time limit, logging to the shared Logs folder.
            ConfigureTemperatureZone("CryoTrap3").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: true, newLow: -20, newHigh: 240, SafetyTimeLimit: TimeSpan.FromSeconds(60),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: Paths.Current.Logs, SafetyLogThrottleSeconds: 30));
            ConfigureTemperatureZone("CryoTrap3").SetTemperatureZoneType(TemperatureZoneTypes.Temperature);
        }

        private void ConfigureC2Trap()
        {
            if (_Configuration.E7200Value == E7200Types.Is7200CtsC2)
            {
                // Same heater values as the trap zones on boards 4 and 5, with limits -20 to 260
                // and a 60 s time limit.
                ConfigureTemperatureZone("C2Trap").SetHeaterConfig(new HeaterConfig(HeaterEnable: false, SetPointTemperature: -320.0, 10.0, 50.0));
                ConfigureTemperatureZone("C2Trap").SetSafetyConfig(new SafetyConfig(SetSafetiesEnabled: true, newLow: -20, newHigh: 260, SafetyTimeLimit: TimeSpan.FromSeconds(60),
                            setDifferentialMinimumValue: 2, setDifferentialSampleRate: 5, setDifferentialMinimumSlope: 3.75, IsLogTemperatureSafeties: false, IsVerboseDebugOutput: true,
                            SafetyLoggingLocation: Paths.Current.Logs, SafetyLogThrottleSeconds: 30));
            }
            else
            {// Fix issue with zone that is existing in other configuration
                // Only the safeties are switched off; the heater config set on the C2 path is left
                // as it was.
                ConfigureTemperatureZone("C2Trap").SetSafetyConfig(new SafetyConfig(false));
            }
        }
        #endregion
    }
}
