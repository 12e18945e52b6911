using System.Threading;
using Belrador.Common.Controls.Indicators;
using Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class AutomatedDiagnosticsTests
    {
        [Fact]
        public void SettingsDiagnosticsOpensItsTabWhoseStartEvacuatesTheReservoirAndPassesAFlowThatReachesItsTarget()
        {
            using (var bench = new Bench())
            {
                bench.Select("SETTINGS", "DIAGNOSTICS");
                Assert.True(SpinWait.SpinUntil(() => bench.Program.TabControlViewModel.GetTabItem(Views.Diagnostics).IsSelected, Waits.UpperBound));
                var diagnostics = bench.Screen<TabDiagnosticsViewModel>(Views.Diagnostics);
                // The reservoir (board 5 analog in 2, bytes 12-13) far above its cut-off.
                bench.Feed(5, (12, 60000));

                diagnostics.StartCommand.Execute(null);

                // The flow-rate test first evacuates the reservoir: board 6 solenoid 2, inverted.
                Assert.True(SpinWait.SpinUntil(() => (bench.Feed(6)[7] & 0x40) == 0, Waits.UpperBound));
                // 8000 reads 1.5381 psia, below the cut-off of 3: the reservoir settles, then flows.
                bench.Feed(5, (12, 8000));
                Assert.True(SpinWait.SpinUntil(() => bench.Program.ApplicationStatusViewModel.Status?.StartsWith("Flowing") == true, Waits.UpperBound));
                // 12040 reads 2.644 psia: 1.1059 psi over 14.7 psi of the 1600 ml reservoir is 120.4 cc,
                // within 1 cc of the 120 cc target.
                bench.Feed(5, (12, 12040));
                Assert.True(SpinWait.SpinUntil(() => !diagnostics.StartCommand.IsBusy, Waits.UpperBound));

                Assert.Equal(StatusIcons.Complete, diagnostics.ValvesViewModel.ResIso.StatusIcon);
                Assert.Equal(0x40, bench.Feed(6)[7] & 0x40);
            }
        }
    }
}
