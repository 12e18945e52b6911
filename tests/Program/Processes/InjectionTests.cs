using System.Threading;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class InjectionTests
    {
        [Fact]
        public void InjectionWaitsForTheZonesAndTheGCThenCoolsTheFocuser()
        {
            using (var program = new RunningProgram(E7200Types.Is7200WithLoop))
            {
                var injection = program.Press("Start Injection");

                Assert.True(program.WaitForStatus("InjProcess: Waiting for M1 Bulkhead"));

                // Bulkheads (zone 2) at 35 and rotaries (zone 3) at 75 on boards 4 and 5.
                program.Send(4, RunningProgram.Frame(4, 25, 35, 75, 25));
                program.Send(5, RunningProgram.Frame(5, 25, 35, 75, 25));

                Assert.True(program.WaitForStatus("InjProcess: Waiting for GC Ready"));
                // Board 5's solenoids are active low: the master cryo valve (4) is closed.
                Assert.Equal(0xFF, program.Send(5, RunningProgram.Frame(5, 25, 35, 75, 25))[7]);

                // GC ready B on board 4 and aux ready B on board 5 (input 2, bit 7).
                program.Send(4, RunningProgram.Frame(4, 25, 35, 75, 25, 0x80));
                program.Send(5, RunningProgram.Frame(5, 25, 35, 75, 25, 0x80));

                Assert.True(program.WaitForStatus("InjProcess: Focuser "));
                Assert.Equal(0xEF, program.Send(5, RunningProgram.Frame(5, 25, 35, 75, 25, 0x80))[7]);

                program.Press("STOP", "INJECTION");

                Assert.True(SpinWait.SpinUntil(() => !injection.IsBusy, Waits.UpperBound));
                Assert.Equal(0xFF, program.Send(5, RunningProgram.Frame(5, 25, 35, 75, 25, 0x80))[7]);
            }
        }
    }
}
