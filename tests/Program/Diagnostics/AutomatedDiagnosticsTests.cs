using System.Threading;
using Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class AutomatedDiagnosticsTests
    {
        [Fact]
        public void SettingsDiagnosticsOpensItsTabWhoseStartEvacuatesTheReservoir()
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
                Bench.Run(diagnostics.StopCommand);
                Assert.True(SpinWait.SpinUntil(() => !diagnostics.StartCommand.IsBusy, Waits.UpperBound));
                Assert.Equal(0x40, bench.Feed(6)[7] & 0x40);
            }
        }
    }
}
