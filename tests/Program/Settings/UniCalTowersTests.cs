/*
 * Checks the rotary autosampler calibration screen for inlet one across two starts. A
 * configuration with an E7016D inlet is saved first. The sample zone's gain and zero are applied,
 * then reset to the default setpoints. The calibration is saved once into a blocked file and once
 * for real, and a second start must read the applied values back.
 */
using System.IO;
using System.Threading;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.UnicardCalibration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class UniCalTowersTests
    {
        [Fact]
        public void TowerCalibrationIsAppliedResetToItsDefaultsAndSavedForTheNextStart()
        {
            using (new TestDirectory())
            {
                Configure(c => c.InletOneValue = InletTypes.E7016D);
                var program = new InstrumentViewModel();
                try
                {
                    var screen = Open<UniCalTowersViewModel>(program, "SETTINGS", "ROT. AS. CAL.");
                    var sample = screen.Inlet1TemperatureZones.Sample;
                    sample.Gain.Setpoint = 1100;
                    sample.Zero.Setpoint = 150;
                    // Run waits until the command is no longer busy, so the applied values can be
                    // read right after it.
                    Run(screen.ApplyCalibrationDataCommand);
                    Assert.Equal((1100, 150), (sample.Gain.Value, sample.Zero.Value));

                    // The defaults are setpoints only, until applied.
                    Run(screen.ResetToDefaultCommand);
                    Assert.Equal((1200, 180), (sample.Gain.Setpoint, sample.Zero.Setpoint));
                    Assert.Equal((1100, 150), (sample.Gain.Value, sample.Zero.Value));

                    // A save that cannot write inlet one's board file (board 7) is shown as an error.
                    var file = Paths.Current.Calibration + "Unicard7.xml";
                    File.Delete(file);
                    // A directory at the file's path makes the write fail, so the save reports an
                    // error that names the file.
                    Directory.CreateDirectory(file);
                    Press(program, "Save Rotary Autosamplers Calibration");
                    Assert.True(SpinWait.SpinUntil(() => program.ApplicationStatusViewModel.Error?.Contains("Unicard7.xml") == true, Wait));
                    // The directory is removed again so the second save can write the file that
                    // the next start reads.
                    Directory.Delete(file);

                    Press(program, "Save Rotary Autosamplers Calibration");
                }
                finally
                {
                    program.OnClosing();
                }

                var next = new InstrumentViewModel();
                try
                {
                    // This start loads the saved file, so it must give the applied 1100 and 150,
                    // not the reset setpoints 1200 and 180.
                    var sample = ((UniCalTowersViewModel)next.TabControlViewModel.GetTabItem(Views.UnicalTowers).ViewModel).Inlet1TemperatureZones.Sample;
                    Assert.Equal((1100, 150), (sample.Gain.Value, sample.Zero.Value));
                }
                finally
                {
                    next.OnClosing();
                }
            }
        }
    }
}
