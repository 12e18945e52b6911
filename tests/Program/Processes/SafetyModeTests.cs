/*
 * Starts CTS Safety Mode with Trap1 hot and the system pressurised. It checks that the trap is
 * cooled until it reads below 80, that the process then holds in the safety position, and that
 * stopping it lets idle heating resume.
 */
using System.Threading;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class SafetyModeTests
    {
        [Fact]
        public void SafetyModeParksTheValvesCoolsTheTrapsAndHoldsUntilStopped()
        {
            using (var program = new RunningProgram(E7200Types.Is7200Cts, temperatures: t => t.IdleTrap1 = 200))
            {
                // System pressure (board 4, sensor 1) reads about 20 psia, so the traps are cooled.
                var hot = RunningProgram.Frame(4, 150, 25, 25, 25, pressure1: 24000);
                Assert.Equal(127, program.Send(4, hot)[13]);

                var safety = program.Press("CTS Safety Mode");

                Assert.True(program.WaitForStatus("SafetyProcess: Setting Rotary Valves to the Safety Position"));
                Assert.True(program.WaitForStatus("SafetyProcess: Warning Safety Mode not active. Cooling down Trap1 < 80"));
                Assert.Equal(0, program.Send(4, hot)[13]);

                // A Trap1 reading of 50 is below 80, which lets the valves move to the safety
                // position.
                program.Send(4, RunningProgram.Frame(4, 50, 25, 25, 25, pressure1: 24000));

                Assert.True(program.WaitForStatus("SafetyProcess: Rotary Valves in the Safety Position"));
                Assert.True(safety.IsBusy);

                program.Press("STOP CTS", "SAFETY MODE");

                Assert.True(SpinWait.SpinUntil(() => !safety.IsBusy, Waits.UpperBound));
                // Once the process has stopped, Trap1 at 50 is below its idle setpoint of 200, so
                // its heater output returns to 127.
                Assert.Equal(127, program.Send(4, RunningProgram.Frame(4, 50, 25, 25, 25))[13]);
            }
        }
    }
}
