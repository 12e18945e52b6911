using System.Threading;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    public class E7200DiagnosticsTests
    {
        /// <summary>The 7200 boards drive their solenoids inverted: an open valve is a clear bit of byte 7.</summary>
        static bool IsOpen(Bench bench, byte board, int solenoid) => (bench.Feed(board)[7] & (0x80 >> (solenoid - 1))) == 0;

        [Fact]
        public void ValveCommandsOpenTheValvesAndVacuumAndPressurizeShutEachOther()
        {
            using (var bench = new Bench())
            {
                var valves = bench.ShowDiagnostics("7200", d => d.E7200Diagnostics).E7200DiagnosticsValvesView;

                Bench.Run(valves.ManualVacuumCommand, true);
                // Vacuum: evacuation control (board 5 solenoid 1) and pump isolation (board 4 solenoid 2).
                Assert.True(IsOpen(bench, 5, 1));
                Assert.True(IsOpen(bench, 4, 2));

                Bench.Run(valves.ManualPressurizeCommand, true);
                // Pressurize: fill gas (board 5 solenoid 2) opens, and the vacuum valves shut.
                Assert.True(IsOpen(bench, 5, 2));
                Assert.False(IsOpen(bench, 5, 1));
                Assert.False(IsOpen(bench, 4, 2));
            }
        }

        [Fact]
        public void MasterCryoTestOpensTheCryoValveUntilStopped()
        {
            using (var bench = new Bench())
            {
                var test = bench.ShowDiagnostics("7200", d => d.E7200Diagnostics).E7200DiagnosticsMiscViewModel.MasterCryoTestCommands;

                test.StartCommand.Execute(null);
                // Master cryo valve: board 5 solenoid 4.
                Assert.True(SpinWait.SpinUntil(() => IsOpen(bench, 5, 4), Waits.UpperBound));

                Bench.Run(test.StopCommand);
                Assert.True(SpinWait.SpinUntil(() => !test.StartCommand.IsBusy, Waits.UpperBound));
                Assert.False(IsOpen(bench, 5, 4));
            }
        }
    }
}
