using System.Linq;
using System.Threading;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class BakeOutTests
    {
        [Fact]
        public void BakeOutHeatsTheZonesToTheirBakeOutSetpointsUntilStopped()
        {
            using (var program = new RunningProgram(E7200Types.Is7200WithLoop, temperatures: t => t.IdleTrap1 = 100))
            {
                var bakeOut = program.Press("Bake Out");

                Assert.True(program.WaitForStatus("BakeOutProcess: System Bake "));
                var output = program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25));
                // Board 4's solenoids are active low: pump isolation (2) and inject gas (3) open.
                Assert.Equal(0x9F, output[7]);
                // Trap1, M1 bulkhead and back rotary heat at 255, the GC transfer line at its 192.
                Assert.Equal(new byte[] { 192, 255, 255, 255 }, output[10..14]);

                program.Press("STOP", "BAKE OUT");

                Assert.True(SpinWait.SpinUntil(() => !bakeOut.IsBusy, Waits.UpperBound));
                Assert.True(program.WaitForStatus("IdleSetpointsProcess: Instrument Idle"));
                output = program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25));
                Assert.Equal(0xFF, output[7]);
                Assert.Equal(new byte[] { 0, 0, 0, 127 }, output[10..14]);
            }
        }

        [Fact]
        public void CtsBakeOutKeepsCoolingUntilBothTrapsReach100()
        {
            using (var program = new RunningProgram(E7200Types.Is7200Cts, temperatures: t => t.BakeOutTimeOut = 0))
            {
                // The bake time is over at once; Trap2 still reads 150.
                program.Send(4, RunningProgram.Frame(4, 90, 25, 25, 25));
                program.Send(5, RunningProgram.Frame(5, 150, 25, 25, 25));
                var bakeOut = program.Press("CTS Bake Out");

                Assert.True(program.WaitForStatus("BakeOutProcess: Cooling Traps below 100"));
                // Board 6's M1 bake-out and M1/M2 desorb-in valves stay open while the traps cool.
                Assert.Equal(new byte[] { 255, 255, 255 }, program.Send(6, RunningProgram.Frame(6, 25, 25, 25, 25))[1..4]);
                Assert.True(bakeOut.IsBusy);

                program.Send(5, RunningProgram.Frame(5, 100, 25, 25, 25));

                Assert.True(SpinWait.SpinUntil(() => !bakeOut.IsBusy, Waits.UpperBound));
                Assert.Equal(new byte[] { 0, 0, 0 }, program.Send(6, RunningProgram.Frame(6, 25, 25, 25, 25))[1..4]);
            }
        }
    }
}
