/*
 * Checks the 7200 calibration screen. Applying is refused until the boards have been polled, and
 * applied gains and zeros reach the board objects by name. The screen then asks to be saved, and
 * after Save 7200 Calibration a new program reads the values back. Items on the screen are found
 * by name and cast to the interface they carry: a temperature zone for Trap1 and a plain
 * calibration for the System sensor.
 */
using System.Linq;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Brivabex.Modules.UnicardCalibration.ViewModels;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    public class UniCal7200Tests
    {
        [Fact]
        public void AppliedCalibrationReachesTheBoardsOnceTheyAnswerAndTheSavedOneIsReadAtTheNextStart()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                var program = new InstrumentViewModel();
                try
                {
                    var screen = Open<UniCal7200ViewModel>(program, "SETTINGS", "7200 CAL.");
                    var instrument = InstrumentOf(program).Instrument7200;
                    // Apply stays disabled until the first Poll below.
                    Assert.False(screen.ApplyUnicardCalibrationCommand.CanExecute(null));
                    Poll(instrument);

                    var trap = (ITemperatureZone<double>)screen.UnicardCalibrationItems.Single(i => i.Name == "Trap1");
                    trap.Gain.Setpoint = 1100;
                    trap.Zero.Setpoint = 150;
                    ((ICalibration<double>)screen.UnicardCalibrationItems.Single(i => i.Name == "System")).Gain.Setpoint = 1300;
                    Run(screen.ApplyUnicardCalibrationCommand);

                    Assert.Equal(1100, instrument.GetTemperatureZone("Trap1").Gain.Value);
                    Assert.Equal(150, instrument.GetTemperatureZone("Trap1").Zero.Value);
                    Assert.Equal(1300, instrument.GetPressureSensor("System").Gain.Value);
                    // Applying without saving leaves RequireSave set; the save clears it.
                    Assert.True(screen.RequireSave);

                    Press(program, "Save 7200 Calibration");
                    Assert.False(screen.RequireSave);
                }
                finally
                {
                    program.OnClosing();
                }

                var next = new InstrumentViewModel();
                try
                {
                    var instrument = InstrumentOf(next).Instrument7200;
                    // The new program's boards load the saved values as they start.
                    Assert.Equal(1100, instrument.GetTemperatureZone("Trap1").Gain.Value);
                    Assert.Equal(150, instrument.GetTemperatureZone("Trap1").Zero.Value);
                    Assert.Equal(1300, instrument.GetPressureSensor("System").Gain.Value);
                }
                finally
                {
                    next.OnClosing();
                }
            }
        }
    }
}
