/*
 * Checks that the 7650 diagnostics toggle in the left bar stays hidden until inlet one is
 * configured as a 7650, and that its loop valve toggle then flips one bit in board 16's output.
 */
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.ViewToggle;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class E7650DiagnosticsTests
    {
        [Fact]
        public void SevenSixFiftyToggleShowsWithAnInletOne7650AndItsValveToggleReachesBoard16()
        {
            using (var bench = new Bench())
            {
                // Single throws if the left bar holds no toggle headed 7650 or more than one, so
                // that header must stay unique.
                var toggle = bench.Program.LeftNavBarViewModel.Collection.OfType<LeftNavViewToggle<Views>>().Single(q => q.HeaderLine1 == "7650");
                bench.Item("VIEW", "COMMANDS");
                Assert.False(toggle.IsVisible);

                bench.Screen<ConfigurationViewModel>(Views.Configuration).InletOneValue = InletTypes.E7650;
                Assert.True(SpinWait.SpinUntil(() => toggle.IsVisible, Waits.UpperBound));
                var diagnostics = bench.ShowDiagnostics("7650", d => d.E7650Diagnostics);

                // V1, the loop valve: board 16 solenoid 1, inverted.
                Bench.Run(diagnostics.DiagnosticsValvesViewModel.V1ToggleCommand);
                // The valve is inverted, so the first toggle clears bit 0x80 of byte 7 and the
                // second toggle sets it again.
                Assert.Equal(0, bench.Feed(16)[7] & 0x80);
                Bench.Run(diagnostics.DiagnosticsValvesViewModel.V1ToggleCommand);
                Assert.Equal(0x80, bench.Feed(16)[7] & 0x80);
            }
        }
    }
}
