/*
 * Checks that Idle takes the idle temperature setpoints from the saved default file at the moment
 * it runs, and not only at start-up.
 */
using System.Threading;
using Brivabex.Infrastructure.Enums;
using Xunit;

namespace Brivabex.Tests.Program.Processes
{
    public class IdleTests
    {
        [Fact]
        public void IdleSendsTheSavedIdleSetpointsToTheBoards()
        {
            using (var program = new RunningProgram(E7200Types.Is7200WithLoop, temperatures: t => { t.IdleTrap1 = 100; t.IdleM1BulkHead = 60; }))
            {
                // Start-up ran Idle: board 4's Trap1 (zone 1) and M1 bulkhead (zone 2), reading
                // 25 against their idle setpoints, heat at the idle heater maximum.
                var output = program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25));
                // Byte 13 of board 4's reply carries Trap1's heater output and byte 12 carries the
                // M1 bulkhead's.
                Assert.Equal(127, output[13]);
                Assert.Equal(127, output[12]);

                var temperatures = new Brivabex.Modules.Temperatures.ViewModels.TemperaturesViewModel();
                temperatures.LoadDefaultFile();
                temperatures.IdleTrap1 = 0;
                // Only the saved file changes here. When Idle is pressed it picks up the new Trap1
                // setpoint of 0, so byte 13 drops to 0 while byte 12 stays at 127.
                Assert.True(temperatures.SaveToPath($"{temperatures.DefaultFolder}Default.{temperatures.DefaultExtension}"));

                var idle = program.Press("Idle");

                Assert.True(program.WaitForStatus("IdleSetpointsProcess: Setting Rotary Valves to the Default Position"));
                Assert.True(program.WaitForStatus("IdleSetpointsProcess: Instrument Idle"));
                Assert.True(SpinWait.SpinUntil(() => !idle.IsBusy, Waits.UpperBound));
                output = program.Send(4, RunningProgram.Frame(4, 25, 25, 25, 25));
                Assert.Equal(0, output[13]);
                Assert.Equal(127, output[12]);
            }
        }
    }
}
