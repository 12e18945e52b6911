using Belrador.SL2.Controllers.TemperatureZones;
using Brivabex.Modules.Temperatures.ViewModels;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    using AppSettings = Brivabex.Properties.Settings;

    public class TemperaturesTests
    {
        [Fact]
        public void SavedIdleTemperaturesAreTheOnesIdleSets()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                // Test mode counts the 7200 as communicating, so Idle sets its zones.
                AppSettings.Default.IsTestMode = true;
                var program = new InstrumentViewModel();
                try
                {
                    var screen = Open<TemperaturesViewModel>(program, "SETTINGS", "TEMPERATURES");
                    screen.IdleTrap1 = 45;
                    screen.IdleGCTransferLine = 95;
                    Press(program, "Save Temperatures");

                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "VIEW").IsSelected = true;
                    Press(program, "Idle");

                    var zones = InstrumentOf(program).Instrument7200.TemperatureZones;
                    Assert.Equal(45, ((TemperatureZoneController)zones.Trap1.Controller).Setpoint);
                    Assert.Equal(95, ((TemperatureZoneController)zones.GCTransferLine.Controller).Setpoint);
                }
                finally
                {
                    program.OnClosing();
                    AppSettings.Default.IsTestMode = false;
                }
            }
        }
    }
}
