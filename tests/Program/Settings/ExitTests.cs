/*
 * Checks that closing the program switches off what it drives on all three instruments: a 7200
 * trap zone and a solenoid, the 7650 gripper, and the sample zone of the rotary autosampler on
 * inlet two. Heat gives each zone a nonzero heater maximum and setpoint, and AssertOff expects
 * both back at zero after OnClosing.
 */
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    public class ExitTests
    {
        static void Heat(ITemperatureZone<double> zone)
        {
            zone.Controller.SetHeaterMax(200);
            zone.Controller.SetSetpoint(120);
        }

        static void AssertOff(ITemperatureZone<double> zone)
        {
            // The cast to TemperatureZoneController gives access to the Setpoint and HeaterMax
            // that are read back.
            var controller = (TemperatureZoneController)zone.Controller;
            // One tuple compares both values, so a failure shows them together.
            Assert.Equal((0d, (byte)0), (controller.Setpoint, controller.HeaterMax));
        }

        [Fact]
        public void ClosingTurnsOffTheHeatersAndValvesOfThe7200The7650AndTheRotaryAutosamplers()
        {
            using (new TestDirectory())
            {
                Configure(c =>
                {
                    c.InletOneValue = InletTypes.E7650;
                    c.InletTwoValue = InletTypes.E7016D;
                });
                var program = new InstrumentViewModel();
                var instrument = InstrumentOf(program);
                Heat(instrument.Instrument7200.TemperatureZones.Trap1);
                // ResIsoValve is opened so that closing has a valve to shut.
                instrument.Instrument7200.GetSolenoid("ResIsoValve").SetValue(true);
                Heat(instrument.Instrument7650.TemperatureZones.Gripper);
                Heat(instrument.RotaryAutoSamplers.Inlet2.TemperatureZones.Sample);

                // OnClosing is the step under test and runs once, with no try/finally around it.
                program.OnClosing();

                AssertOff(instrument.Instrument7200.TemperatureZones.Trap1);
                Assert.False(instrument.Instrument7200.GetSolenoid("ResIsoValve").Value);
                AssertOff(instrument.Instrument7650.TemperatureZones.Gripper);
                AssertOff(instrument.RotaryAutoSamplers.Inlet2.TemperatureZones.Sample);
            }
        }
    }
}
