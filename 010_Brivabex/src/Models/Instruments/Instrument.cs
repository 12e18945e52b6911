/*
 * Builds and holds the connected hardware models. For each instrument, the override file and the
 * configuration decide whether it gets fixed override ports, ports looked up by FTDI channel, or a
 * disabled placeholder. Initialization creates the rotary auto-samplers, then the 7200, 7650 and
 * 7410 models, and starts the auto-samplers. Only then does it create Communication and one
 * safety-trip aggregate over the 7200, 7650 and auto-samplers. Afterwards Refresh, SendLinkActive,
 * SaveCalibrationData and ShutDown pass each call on to the sub-instruments, and the shortcut
 * properties expose parts of the 7200.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Belrador.Common.Directories;
using Belrador.Common.Modules.SplashScreen;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Logging;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Controllers;
using Belrador.SL2.Factories;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Instruments.E7200.Multi;
using Brivabex.Models.Instruments.E7410;
using Brivabex.Models.Instruments.E7650;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Override.Models;
using Brivabex.Modules.Override.ViewModels;
using Brivabex.Modules.Sequence.Models;
using Ftdi = Belrador.Ftdi.BelradorFtdi;
using Prism.Events;

namespace Brivabex.Models.Instruments
{
    using Belrador.Ftdi;
    using Belrador.Instruments.AutoSamplers.E7650;
    using Belrador.Instruments.AutoSamplers.E7650.Models;
    using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
    using Belrador.Instruments.AutoSamplers.Rotary;
    using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
    using Belrador.MVVM.Models.Base;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Models;
    using Brivabex.Models.Instruments.E7200.Multi;
    using Brivabex.Models.Instruments.E7410;
    using Brivabex.Models.Instruments.E7650;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Configuration.ViewModels;
    using Brivabex.Modules.Override.Models;
    using Brivabex.Modules.Override.ViewModels;
    using Brivabex.Modules.Sequence.Models;
    using Prism.Events;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Belrador.Common.Modules.SplashScreen;

    internal sealed class Instrument : EventAggregatorBindableBase, IRefreshable
    {
        #region Constructor

        /// <summary>
        /// All sub-instruments are created inside the constructor, so the instrument properties,
        /// Communication and SafetyTrips are all set once construction returns.
        /// </summary>
        internal Instrument(IEventAggregator eventAggregator, ConfigurationViewModel configurationViewModel, FixedPositionsViewModel fixedPositionsViewModel, bool isTestMode)
            : base(eventAggregator)
        {
            this.Initialize(configurationViewModel, fixedPositionsViewModel, isTestMode);
        }

        #endregion Constructor

        #region Internal Properties

        internal Infrastructure.Models.Communication Communication { get; private set; }
        internal E7200.Multi.Instrument7200 Instrument7200 { get; private set; }
        internal Instruments.E7410.Instrument7410 Instrument7410 { get; private set; }
        internal Instruments.E7650.InstrumentE7650 Instrument7650 { get; private set; }

        internal RotaryAutoSamplers RotaryAutoSamplers { get; private set; }

        #endregion Internal Properties

        #region Properties

        internal Infrastructure.Models.GCReady GCReady => this.Instrument7200.GCReady;
        internal LEDs LEDs => this.Instrument7200.LEDs;
        internal PressureSensors PressureSensors => this.Instrument7200.PressureSensors;
        internal Infrastructure.Models.Valves Valves => this.Instrument7200.Valves;
        internal VoltageSensors VoltageSensors => this.Instrument7200.VoltageSensors;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each sub-instrument that is present is shut down, then the caller is blocked for one
        /// second by waiting on a 1000 ms delay.
        /// </summary>
        internal void ShutDown()
        {
            this.Instrument7200?.ShutDown();
            this.Instrument7650?.ShutDown();
            this.RotaryAutoSamplers?.ShutDown();

            Task.Delay(1000).Wait();
        }

        #endregion Methods

        #region Internal Properties

        internal ISafetyTrips SafetyTrips { get; private set; }

        #endregion Internal Properties

        #region Private

        /// <summary>
        /// Without a loaded configuration file, the 7200 type is read from the hub, written into
        /// the defaults and saved before the ConfigurationSub used by every instrument is built
        /// from the view model.
        /// </summary>
        private void Initialize(ConfigurationViewModel configurationViewModel, FixedPositionsViewModel fixedPositionsViewModel, bool isTestMode)
        {
            var oOverrideViewModel = new OverrideViewModel();
            oOverrideViewModel.LoadDefaultFile();
            var oOverrideModel = oOverrideViewModel.ShallowCloneOfUnderLyingModel();

            if (!configurationViewModel.IsFileLoaded)
            {
                SplashScreenHelper.ShowStartUpStatus("Getting 7200 instrument type...");
                var oE7200Type = Infrastructure.Utils.InstrumentIdentifier.GetE7200TypeFromHub();

                configurationViewModel.SetDefaultValues(oE7200Type);

                // Finished, Save to File
                configurationViewModel.SaveDefaultCommand.Execute(null);
            }
            var config = new ConfigurationSub(this.EventAggregator, configurationViewModel.ShallowCloneOfUnderLyingModel());
            // The configuration VM is to be passed within each initalaize instrument, so that the corresponding
            // values will be passed to setup various instruments.
            //Initialize Rotary Auto Samplers:
            this.InitializeRotaryAutoSamplers(oOverrideModel, config, isTestMode);
            
            //Getting the order right here.            
            this.Initialize7200(config, oOverrideModel, isTestMode);
            this.Initialize7650(config, oOverrideModel, fixedPositionsViewModel);
            this.Initialize7410(config, oOverrideModel);
            this.RotaryAutoSamplers.Start();

            //Other Models:
            this.Communication = new Infrastructure.Models.Communication(this, isTestMode);
            // The aggregate reads SafetyTrips from the 7200, the 7650 and the auto-samplers, so it
            // must come after they are built. The 7650 is non-null here even when it is not
            // configured, because Initialize7650 creates one in every branch. The 7410 is not part
            // of the aggregate.
            this.SafetyTrips = ISafetyTripsFactory.AggregateSafetyTrips("Instrument", new List<ISafetyTrips>()
                {
                    this.Instrument7200.SafetyTrips,
                    this.Instrument7650.SafetyTrips,
                    this.RotaryAutoSamplers.SafetyTrips
                });
        }

        /// <summary>
        /// A missing event aggregator skips the refresh of all three sub-instruments. The 7410 is
        /// not refreshed here.
        /// </summary>
        public void Refresh()
        {
            if (this.EventAggregator == null) return;

            this.Instrument7200.Refresh();
            this.Instrument7650.Refresh();
            this.RotaryAutoSamplers.Refresh();
        }

        internal void SaveAutoSamplerCalibrationData()
        {
            this.RotaryAutoSamplers.SaveCalibrationData();
        }

        /// <summary>
        /// Saves calibration for the 7200 and 7650 only. Auto-sampler calibration is saved
        /// separately through SaveAutoSamplerCalibrationData.
        /// </summary>
        internal void SaveCalibrationData()
        {
            this.Instrument7200.SaveCalibrationData();
            this.Instrument7650.SaveCalibrationData();
        }

        /// <summary>
        /// The 7200 and 7650 receive link-active only while Communication reports them as
        /// communicating. The rotary auto-samplers are sent it on every call.
        /// </summary>
        internal void SendLinkActive()
        {
            if (this.Communication.Is7200Communicating)
                this.Instrument7200.SendLinkActive();

            if (this.Communication.Is7650Communicating)
                this.Instrument7650.SendLinkActive();

            this.RotaryAutoSamplers.SendLinkActive();
        }

        /// <summary>
        /// Ports are chosen in three ways. A configuration marked IsNot7200 gets zero for all four
        /// ports. Master override together with the 7200 override uses the override model's ports.
        /// Otherwise the hub description is looked up, and FTDI channels A to D become com4, com5,
        /// com6 and the X-axis port.
        /// </summary>
        private void Initialize7200(ConfigurationSub configuration, Brivabex.Modules.Override.Models.IOverrideModel overrideModel, bool isTestMode)
        {
            SplashScreenHelper.ShowStartUpStatus("Getting 7200 Comports ...");
            if (configuration.E7200Value == E7200Types.IsNot7200)
            {
                this.Instrument7200 = new E7200.Multi.Instrument7200(eventAggregator: EventAggregator,
                               com4: 0,
                               com5: 0,
                               com6: 0,
                               xAxisComport: 0,
                               configuration: configuration,
                               isTestMode: isTestMode);
            }
            else
            {
                if (overrideModel.IsMasterOverride == true && overrideModel.IsOverride7200 == true)
                {
                    this.Instrument7200 = new E7200.Multi.Instrument7200(eventAggregator: EventAggregator,
                       com4: overrideModel.Unicard4Comport,
                       com5: overrideModel.Unicard5Comport,
                       com6: overrideModel.Unicard6Comport,
                       xAxisComport: overrideModel.IMSComport7200,
                       configuration: configuration,
                       isTestMode: isTestMode);
                }
                else
                {
                    var description = Infrastructure.Utils.InstrumentIdentifier.GetDescriptionFromHub();
                    this.Instrument7200 = new E7200.Multi.Instrument7200(eventAggregator: EventAggregator,
                       com4: Ftdi.GetPortFor(description, Belrador.Ftdi.FtdiChannel.A),
                       com5: Ftdi.GetPortFor(description, Belrador.Ftdi.FtdiChannel.B),
                       com6: Ftdi.GetPortFor(description, Belrador.Ftdi.FtdiChannel.C),
                       xAxisComport: Ftdi.GetPortFor(description, Belrador.Ftdi.FtdiChannel.D),
                       configuration: configuration,
                       isTestMode: isTestMode);
                }
            }
        }

        /// <summary>
        /// Only an E7410 first inlet creates a live 7410. It uses the override port when both the
        /// master and 7410 overrides are set, and the default constructor otherwise. Any other
        /// inlet gets a disabled 7410. In every case its property changes are re-raised by this
        /// object.
        /// </summary>
        private void Initialize7410(IConfigurationModel configurationModel, OverrideModel overrideModel)
        {
            if (configurationModel.InletOneValue == InletTypes.E7410)
            {
                SplashScreenHelper.ShowStartUpStatus("Getting 7410 Comports ...");
                if (overrideModel.IsMasterOverride == true && overrideModel.IsOverride7410 == true)
                {
                    Instrument7410 = new Instrument7410(overrideModel.IMSComport7410);
                }
                else
                {
                    Instrument7410 = new Instrument7410();
                }
            }
            else
            {
                Instrument7410 = new Instrument7410(isDisabled: true);
            }

            this.Instrument7410.PropertyChanged += this.Instrument7410Model_PropertyChanged;
        }

        /// <summary>
        /// Only an E7650 first inlet gets a live 7650. With the 7650 override flag its ports come
        /// from the override model; otherwise they come from FTDI channels A to D of the device
        /// described as E7650. Any other inlet still gets an instance, with no event aggregator and
        /// zero ports, so Refresh, SendLinkActive and the safety-trip aggregate have an object to
        /// use.
        /// </summary>
        private void Initialize7650(ConfigurationSub configuration, OverrideModel overrideModel, FixedPositionsViewModel fixedPositionsViewModel)
        {
            if (configuration.InletOneValue == InletTypes.E7650)
            {
                SplashScreenHelper.ShowStartUpStatus("Getting 7650 Comports ...");
                if (overrideModel.IsOverride7650 == true)
                {
                    this.Instrument7650 = new InstrumentE7650(EventAggregator,
                        overrideModel.Unicard16Comport,
                        overrideModel.Unicard17Comport,
                        overrideModel.XAxisComport,
                        overrideModel.YAxisComport,
                        configuration,
                        fixedPositionsViewModel
                        );
                }
                else
                {
                    this.Instrument7650 = new InstrumentE7650(EventAggregator,
                        Ftdi.GetPortFor("E7650", Belrador.Ftdi.FtdiChannel.A),
                        Ftdi.GetPortFor("E7650", Belrador.Ftdi.FtdiChannel.B),
                        Ftdi.GetPortFor("E7650", Belrador.Ftdi.FtdiChannel.C),
                        Ftdi.GetPortFor("E7650", Belrador.Ftdi.FtdiChannel.D),
                        configuration,
                        fixedPositionsViewModel
                        );
                }
            }
            else
            {
                this.Instrument7650 = new InstrumentE7650(eventAggregator: null, 
                    comX: 0,
                    comY: 0,
                    com16: 0,
                    com17: 0,
                    configuration: configuration,
                    fixedPositionsViewModel: fixedPositionsViewModel
                    );
            }
        }



        /// <summary>
        /// The override flag and ports for inlet one depend on its type. E7032 uses its own
        /// override and unicard port with valve port 0. E7032D uses its own override, unicard and
        /// valve ports. Any other type uses the tower 1 settings. Inlets two and three always use
        /// the tower override with the tower 2 and tower 3 ports.
        /// </summary>
        private void InitializeRotaryAutoSamplers(OverrideModel overrideModel, IConfigurationModel configuration,bool isTestMode)
        {
            var configurationItem = new InletConfiguration();
            if (configuration.InletOneValue == InletTypes.E7032)
                configurationItem.InletOne = new ConfigurationItem(inletType: configuration.InletOneValue.ConvertToRotaryInletTypes(),
                                                               isOverrideEnabled: overrideModel.IsOverride7032,
                                                               unicardComport: overrideModel.E7032Comport,
                                                               valveComport: 0);
            else if (configuration.InletOneValue == InletTypes.E7032D)
                configurationItem.InletOne = new ConfigurationItem(inletType: configuration.InletOneValue.ConvertToRotaryInletTypes(),
                                                               isOverrideEnabled: overrideModel.IsOverride7032D,
                                                               unicardComport: overrideModel.E7032DComport,
                                                               valveComport: overrideModel.IMSComport7032D);
            else configurationItem.InletOne = new ConfigurationItem(inletType: configuration.InletOneValue.ConvertToRotaryInletTypes(),
                                                               isOverrideEnabled: overrideModel.IsOverrideTowers,
                                                               unicardComport: overrideModel.Unicard7Comport,
                                                               valveComport: overrideModel.IMSComportTower1);

            configurationItem.InletTwo = new ConfigurationItem(inletType: configuration.InletTwoValue.ConvertToRotaryInletTypes(),
                                                               isOverrideEnabled: overrideModel.IsOverrideTowers,
                                                               unicardComport: overrideModel.Unicard8Comport,
                                                               valveComport: overrideModel.IMSComportTower2);

            configurationItem.InletThree = new ConfigurationItem(inletType: configuration.InletThreeValue.ConvertToRotaryInletTypes(),
                                                                isOverrideEnabled: overrideModel.IsOverrideTowers,
                                                                unicardComport: overrideModel.Unicard9Comport,
                                                                valveComport: overrideModel.IMSComportTower3);

            this.RotaryAutoSamplers = new RotaryAutoSamplers(eventAggregator: this.EventAggregator
                                                                            , configurationItem: configurationItem
                                                                            , paths: Infrastructure.Directories.Paths.Current
                                                                            , isTestMode : isTestMode
                                                                            );
        }

        private void Instrument7200Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Re-raises each 7410 property change under the same property name, so bindings on this
        /// instrument see changes in the 7410.
        /// </summary>
        private void Instrument7410Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }

        #endregion Private
    }
}
