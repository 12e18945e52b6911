/*
 * Checks the temperatures screen. A bake-out value outside its zone's limits blocks saving. The
 * idle temperatures saved for trap 1 and the GC transfer line become the zone setpoints when Idle
 * is pressed. Test mode is switched on before the program is built and off in the finally, since
 * AppSettings.Default is shared with other tests.
 */
using System.Threading;
using Belrador.SL2.Controllers.TemperatureZones;
using Brivabex.Infrastructure.Enums;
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
        public void TemperaturesWithinTheZonesLimitsAreSavedAndIdleSetsTheSavedOnes()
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
                    // A bake-out temperature is held to its zone's limits on the configured 7200
                    // (trap 1 of a 7200 with loop: -180 to 230), or 0.
                    Assert.True(SpinWait.SpinUntil(() => screen.E7200Value == E7200Types.Is7200WithLoop, Wait));
                    screen.BakeOutTrap1 = 500;
                    // 500 is above trap 1's maximum of 230, so the save command is disabled.
                    Assert.False(screen.SaveDefaultCommand.CanExecute(null));
                    // 0 is always allowed, so saving is possible again.
                    screen.BakeOutTrap1 = 0;
                    screen.IdleTrap1 = 45;
                    screen.IdleGCTransferLine = 95;
                    Press(program, "Save Temperatures");

                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "VIEW").IsSelected = true;
                    Press(program, "Idle");

                    var zones = InstrumentOf(program).Instrument7200.TemperatureZones;
                    // Idle sets the setpoints from the saved values; they are read back through
                    // the controller cast.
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
