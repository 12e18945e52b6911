/*
 * Checks the configuration view model in three ways. A changed 7200 type must reach its
 * subscribers and the schedule, be saved, and be read back by a second program in the same
 * directory. A file lacking a 7200 type or reservoir volume must load as a plain 7200 on a 6 litre
 * reservoir. Inlet choices must pair up or fall back. The first test needs its two programs in
 * sequence: the first is closed in a finally before the second is built over the files it saved.
 * The third test never loads or saves, so it needs no directory.
 */
using System.Threading;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.UnicardCalibration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Prism.Events;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class ConfigurationTests
    {
        [Fact]
        public void ChangedConfigurationReachesItsSubscribersAndTheBarsAndIsReadAtTheNextStart()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                var program = new InstrumentViewModel();
                try
                {
                    var configuration = Open<ConfigurationViewModel>(program, "SETTINGS", "CONFIGURATION");
                    // The calibration screen is taken before the change, so its later update can
                    // be watched.
                    var calibration = (UniCal7200ViewModel)program.TabControlViewModel.GetTabItem(Views.Unical7200).ViewModel;

                    configuration.E7200Value = E7200Types.Is7200CtsC2;

                    // Unlike the subscriber, the default method is checked without waiting:
                    // choosing CTS C2 switches it to CTSC2 at once.
                    Assert.Equal(MethodTypes.CTSC2, configuration.DefaultMethod);
                    // Subscribers hear of it on the thread pool.
                    Assert.True(SpinWait.SpinUntil(() => calibration.E7200Value == E7200Types.Is7200CtsC2, Wait));
                    // A C2 type adds a C2Trap item to the calibration screen.
                    Assert.Contains(calibration.UnicardCalibrationItems, i => i.Name == "C2Trap");
                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "SEQUENCE").IsSelected = true;
                    // Nothing is asserted here, so the schedule page only has to take the new type
                    // without throwing.
                    Item(program, "SCHEDULE RT");

                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "SETTINGS").IsSelected = true;
                    Press(program, "Save Configuration");
                }
                finally
                {
                    program.OnClosing();
                }

                // Built after the first program is closed, so it reads only what was saved.
                var next = new InstrumentViewModel();
                try
                {
                    var configuration = (ConfigurationViewModel)next.TabControlViewModel.GetTabItem(Views.Configuration).ViewModel;
                    Assert.Equal(E7200Types.Is7200CtsC2, configuration.E7200Value);
                    Assert.Equal(MethodTypes.CTSC2, configuration.DefaultMethod);
                }
                finally
                {
                    next.OnClosing();
                }
            }
        }

        [Fact]
        public void FileWithoutA7200TypeOrReservoirVolumeLoadsAsA7200OnSixLitres()
        {
            using (new TestDirectory())
            {
                Configure(c =>
                {
                    // The file is written with IsNot7200 and an Error volume, and loading has to
                    // replace both.
                    c.E7200Value = E7200Types.IsNot7200;
                    c.ReservoirVolumeType = VolumeTypes.Error;
                });

                var loaded = new ConfigurationViewModel(new EventAggregator());
                // LoadDefaultFile still reports true while it corrects the two values.
                Assert.True(loaded.LoadDefaultFile());
                Assert.Equal(E7200Types.Is7200, loaded.E7200Value);
                Assert.Equal(VolumeTypes.Volume6_0, loaded.ReservoirVolumeType);
            }
        }

        [Fact]
        public void RotaryInletsPairUpAndGiveWayToASingleCanWhereTheTypeCannotUseThem()
        {
            var configuration = new ConfigurationViewModel(new EventAggregator());
            // A plain 7200 is the type on which rotary inlets are allowed, so the pairing rules
            // can be seen.
            configuration.SetDefaultValues(E7200Types.Is7200);

            // E7032 on inlet one is copied to inlet two, and a D model set on inlet two goes back
            // to inlet one, so the pair stays matched.
            configuration.InletOneValue = InletTypes.E7032;
            Assert.Equal(InletTypes.E7032, configuration.InletTwoValue);
            configuration.InletTwoValue = InletTypes.E7032D;
            Assert.Equal(InletTypes.E7032D, configuration.InletOneValue);
            // An E7650 on inlet one leaves no rotary pair, so inlet two falls back to SingleCan.
            configuration.InletOneValue = InletTypes.E7650;
            Assert.Equal(InletTypes.SingleCan, configuration.InletTwoValue);

            configuration.InletTwoValue = InletTypes.E7032;
            // Switching to CTS drops both rotary inlets to SingleCan.
            configuration.E7200Value = E7200Types.Is7200Cts;
            Assert.Equal(InletTypes.SingleCan, configuration.InletOneValue);
            Assert.Equal(InletTypes.SingleCan, configuration.InletTwoValue);

            configuration.E7200Value = E7200Types.Is7200;
            // E7410 is set while the type is still a plain 7200; the switch to CTS C2 then drops
            // it to SingleCan as well.
            configuration.InletOneValue = InletTypes.E7410;
            configuration.E7200Value = E7200Types.Is7200CtsC2;
            Assert.Equal(InletTypes.SingleCan, configuration.InletOneValue);
        }
    }
}
