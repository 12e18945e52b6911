using System.Threading;
using Brivabex.Modules.Display.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class DisplayTests
    {
        [Fact]
        public void DisplayShowsWhatTheBoardsSendAndWhatTheProgramSets()
        {
            using (var bench = new Bench(false))
            {
                bench.Item("VIEW", "COMMANDS");
                var display = bench.Screen<MasterDisplayViewModel>(Views.Display).DisplayViewModel;

                // Board 4: GC ready A (byte 1 bit 6) and the system pressure.
                bench.Feed(4, (1, 0x40), (28, 16000));
                bench.Instrument.Valves.EvacControlValve = true;

                Assert.True(SpinWait.SpinUntil(() => display.PressureSensors.System.Value == 12.4512, 2000));
                Assert.True(display.GCReady.IsGCReadyA);
                Assert.True(SpinWait.SpinUntil(() => display.Valves.EvacControlValve, 2000));
            }
        }
    }
}
