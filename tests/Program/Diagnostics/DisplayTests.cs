using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Brivabex.Modules.Display.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class DisplayTests
    {
        [Fact]
        public void DisplayShowsWhatTheBoardsSendWhatTheProgramSetsAndItsErrors()
        {
            using (var bench = new Bench(false))
            {
                bench.Item("VIEW", "COMMANDS");
                var display = bench.Screen<MasterDisplayViewModel>(Views.Display).DisplayViewModel;

                // No board has answered yet: the master cryo test refuses to run and says why. The
                // error line takes its errors on the thread pool, the clearing one may come last.
                var errors = new ConcurrentQueue<string>();
                display.ErrorViewModel.PropertyChanged += (s, e) => errors.Enqueue(display.ErrorViewModel.Error);
                Bench.Run(display.MasterDiagnosticsViewModel.E7200Diagnostics.E7200DiagnosticsMiscViewModel.MasterCryoTestCommands.StartCommand);
                Assert.True(SpinWait.SpinUntil(() => errors.Contains("7200 Instrument Not Communicating, aborting..."), Waits.UpperBound));

                // Board 4: GC ready A (byte 1 bit 6) and the system pressure.
                bench.Feed(4, (1, 0x40), (28, 16000));
                bench.Instrument.Valves.EvacControlValve = true;

                Assert.True(SpinWait.SpinUntil(() => display.PressureSensors.System.Value == 12.4512, Waits.UpperBound));
                Assert.True(display.GCReady.IsGCReadyA);
                Assert.True(SpinWait.SpinUntil(() => display.Valves.EvacControlValve, Waits.UpperBound));
            }
        }
    }
}
