/*
 * Runs the program with a 7650 on inlet one and checks that Save 7650 saves three things at once:
 * the gripper zone calibration, the taught F1 position and the instrument ID. A second program in
 * the same directory must then read all three back. The calibration and position are applied
 * before saving, so the saved values are the applied ones. The three save commands run in the
 * background, so the test waits until none is busy before closing; only then are the files
 * complete for the next program.
 */
using System.Linq;
using System.Threading;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.E7650Calibration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class E7650CalibrationTests
    {
        [Fact]
        public void Save7650SavesTheZoneCalibrationTheTaughtPositionAndTheConfigurationForTheNextStart()
        {
            using (new TestDirectory())
            {
                Configure(c => c.InletOneValue = InletTypes.E7650);
                var program = new InstrumentViewModel();
                try
                {
                    var screen = Open<Tab7650CalibrationViewModel>(program, "SETTINGS", "7650");
                    screen.UniCal7650ViewModel.Gripper.Gain.Setpoint = 1100;
                    Run(screen.UniCal7650ViewModel.ApplyUnicardCalibrationCommand);
                    // Applying sends the setpoint to the instrument's gripper zone, whose Value
                    // then reads 1100.
                    Assert.Equal(1100, InstrumentOf(program).Instrument7650.TemperatureZones.Gripper.Gain.Value);
                    // The robot stands at (0, 0), where F1 is taught.
                    screen.FixedPositionsViewModel.SelectedPosition = new FixedPositions().First(p => p.Name == "F1");
                    // Applying the selected fixed position adds it as a custom position; the next
                    // start expects exactly one, F1.
                    Run(screen.FixedPositionsViewModel.ApplyPositionCommand);
                    screen.ConfigurationViewModel.InstrumentID = "Bench 7650";

                    Press(program, "Save 7650");

                    Assert.True(SpinWait.SpinUntil(() => !screen.UniCal7650ViewModel.SaveUnicardCalibrationCommand.IsBusy
                        && !screen.FixedPositionsViewModel.SaveDefaultCommand.IsBusy && !screen.ConfigurationViewModel.SaveDefaultCommand.IsBusy, Wait));
                }
                finally
                {
                    program.OnClosing();
                }

                var next = new InstrumentViewModel();
                try
                {
                    var screen = (Tab7650CalibrationViewModel)next.TabControlViewModel.GetTabItem(Views.Unical7650).ViewModel;
                    // Read from the instrument, not the screen, so the loaded calibration is shown
                    // to reach the zone.
                    Assert.Equal(1100, InstrumentOf(next).Instrument7650.TemperatureZones.Gripper.Gain.Value);
                    Assert.Equal("F1", Assert.Single(screen.FixedPositionsViewModel.CustomPositions).Name);
                    Assert.Equal("Bench 7650", screen.ConfigurationViewModel.InstrumentID);
                }
                finally
                {
                    next.OnClosing();
                }
            }
        }
    }
}
