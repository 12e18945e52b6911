/*
 * Walks Morning System Condition through its flush and the CTS bake-out that follows, then stops
 * it and checks that board 6's flush valve outputs are released.
 */
using System.Threading;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class MorningSystemTests
    {
        [Fact]
        public void MorningConditionFlushesThenBakesOutUntilStopped()
        {
            using (var program = new RunningProgram(E7200Types.Is7200Cts))
            {
                var morning = program.Press("Morning System Condition");

                Assert.True(program.WaitForStatus("MorningSystemProcess: Morning System Flush "));
                // Board 6's M1 bake-out and M1/M2 desorb-in valves flush; the traps are held at 30.
                Assert.Equal(new byte[] { 255, 255, 255 }, program.Send(6, RunningProgram.Frame(6, 25, 25, 25, 25))[1..4]);
                Assert.True(program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25))[13] > 0);

                // The flush lasts five minutes; skipping it starts the CTS bake-out.
                ((ProcessBase)program.OwnerOf("STOP MORNING", "SYSTEM CONDITION")).SkipCommand.Execute(null);

                Assert.True(program.WaitForStatus("BakeOutProcess: System Bake Out "));
                // During bake-out Trap1's heater output is at 255.
                Assert.Equal(255, program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25))[13]);

                program.Press("STOP MORNING", "SYSTEM CONDITION");

                Assert.True(SpinWait.SpinUntil(() => !morning.IsBusy, Waits.UpperBound));
                Assert.Equal(new byte[] { 0, 0, 0 }, program.Send(6, RunningProgram.Frame(6, 25, 25, 25, 25))[1..4]);
            }
        }
    }
}
