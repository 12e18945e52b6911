/*
 * Opens the rotary, 7032D and 7410 diagnostics pages, each on a bench whose inlet one is
 * configured as that sampler. It then checks what the page's commands do to the inlet's board
 * output or to the arm's reported state.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    public class RotaryDiagnosticsTests
    {
        [Fact]
        public void RotaryToggleSendsTheTowerToItsPosition()
        {
            using (var bench = new Bench(configure: c => c.InletOneValue = InletTypes.E7016CA2))
            {
                // The toggle is found by its header text, and the selector lambda picks which
                // diagnostics view model the page returns.
                var diagnostics = bench.ShowDiagnostics("ROTARY AS.", d => d.E7016Diagnostics);

                Bench.Run(diagnostics.GotoPositionTower1Command, E7016Positions.Five);

                // Inlet one's board 7 selects the tower port through its multi-position valve lines.
                Assert.Equal(95, bench.Feed(7)[8]);
            }
        }

        [Fact]
        public void SevenThirtyTwoDToggleWorksItsPressurizeValve()
        {
            using (var bench = new Bench(configure: c => c.InletOneValue = InletTypes.E7032D))
            {
                var diagnostics = bench.ShowDiagnostics("7032D", d => d.E7032DDiagnostics);

                // The pressurize valve: solenoid 2 of inlet one's board 7, inverted.
                Bench.Run(diagnostics.DiagnosticsValves.PressurizeValveToggleCommand, true);
                // Passing true turns the valve on, which clears the inverted bit 0x40; passing
                // false sets that bit back.
                Assert.Equal(0, bench.Feed(7)[7] & 0x40);
                Bench.Run(diagnostics.DiagnosticsValves.PressurizeValveToggleCommand, false);
                Assert.Equal(0x40, bench.Feed(7)[7] & 0x40);
            }
        }

        [Fact]
        public void SevenFourTenToggleShowsTheArmWhoseCommandsGoToADriveThatIsNotThere()
        {
            using (var bench = new Bench(configure: c => c.InletOneValue = InletTypes.E7410))
            {
                var diagnostics = bench.ShowDiagnostics("7410", d => d.E7410Diagnostics);

                // Port 0: the commands are taken and nothing is written, so the arm stays home.
                Bench.Run(diagnostics.ClearStallsCommand);
                Bench.Run(diagnostics.DownCommand);
                // The position stays at zero and the arm never reports moving, even after both the
                // clear-stalls and down commands.
                Assert.Equal(0, diagnostics.XPosition);
                Assert.False(diagnostics.IsMoving);
            }
        }
    }
}
