using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Tests.Data;
using Xunit;

namespace Brivabex.Tests.Program.Runs
{
    /// <summary>
    /// The CTS auto leak check evacuates the system, lets it equilibrate and watches the system
    /// pressure for 0.85 min in all; the tests follow it through its evacuation.
    /// </summary>
    public class CtsLeakCheckTests
    {
        /// <summary>
        /// VIEW "Auto Leak Check" opens the evacuation control valve (board 4, analog out 1) until
        /// "STOP CTS LEAK CHECK".
        /// </summary>
        [DatabaseFact]
        public void AutoLeakCheckEvacuatesTheSystemUntilStopped()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200Cts))
            {
                Assert.Equal(0, bench.Send(4, SequenceBench.Frame(4, 25, 25, 25, 25))[1]);
                bench.Press(TopNavButtonType.View, "Auto Leak Check");
                Assert.True(bench.WaitForStatus("Evacuating"), string.Join(", ", bench.Errors));
                Assert.NotEqual(0, bench.Send(4, SequenceBench.Frame(4, 25, 25, 25, 25))[1]);

                bench.Press(TopNavButtonType.View, "STOP CTS", "LEAK CHECK");
                Assert.True(bench.Item(TopNavButtonType.View, "Auto Leak Check").Command.CanExecute(null));
            }
        }

        /// <summary>
        /// With the auto leak check on, RUN checks for leaks before a CTS row; a check that fails
        /// (here: is stopped) ends the sequence with the row still queued.
        /// </summary>
        [DatabaseFact]
        public void SequenceRunsTheLeakCheckBeforeACtsRow()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200Cts, c => c.IsCtsAutoLeakCheckEnabled = true))
            {
                var row = bench.Queue("CTS");
                bench.Press(TopNavButtonType.Sequence, "RUN");
                Assert.True(bench.WaitForStatus("Evacuating"), string.Join(", ", bench.Errors));

                bench.Press(TopNavButtonType.View, "STOP");
                Assert.True(SpinWait.SpinUntil(() => !bench.Run.IsBusy, Waits.UpperBound));
                Assert.Contains("Auto Leak Check failed", bench.Statuses);
                Assert.DoesNotContain("1 Running", bench.Steps);
                Assert.Equal(SequenceStatus.Queue, row.Status);
                Assert.Equal(0, SequenceBench.Read(db => db.Headers.Count()));
            }
        }
    }
}
