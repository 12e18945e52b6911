using System.IO;
using System.Threading;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.FlowRate.ViewModels;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class ValveAndFlowTests
    {
        [Fact]
        public void ValveCalibrationStartsFindingTheTrapStallAndItsValuesAreSaved()
        {
            using (var bench = new Bench())
            {
                bench.Select("SETTINGS", "VALVES CAL.");
                var calibration = bench.Screen<TabValveCalibrationViewModel>(Views.ValveCalibration);

                calibration.StartCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => bench.Program.ApplicationStatusViewModel.Status == "Finding M1M2 Stall", Waits.UpperBound));
                Bench.Run(calibration.StopCommand);
                Assert.True(SpinWait.SpinUntil(() => !calibration.StartCommand.IsBusy, Waits.UpperBound));

                calibration.ValvesCalibrationViewModel.TrapTargetM1M2 = 3.21;
                bench.Press("SETTINGS", "Save Valves Calibration");
                Assert.True(SpinWait.SpinUntil(() => File.ReadAllText($"{Paths.Current.Configuration}Default.7200.Valves").Contains(">3.21<"), Waits.UpperBound));
            }
        }

        [Fact]
        public void FlowRateStartsByEvacuatingTheReservoirUntilStopped()
        {
            using (var bench = new Bench())
            {
                bench.Select("SETTINGS", "FLOW RATE");
                var flowRate = bench.Screen<TabFlowRateViewModel>(Views.FlowRate);
                // The reservoir (board 5 analog in 2, bytes 12-13) far above its cut-off.
                bench.Feed(5, (12, 60000));

                // The rate box hands its value as a boxed double.
                flowRate.StartCommand.Execute((double?)50);

                // Reservoir evacuation: board 6 solenoid 2, inverted. Flow follows six seconds after
                // the reservoir is down.
                Assert.True(SpinWait.SpinUntil(() => (bench.Feed(6)[7] & 0x40) == 0, Waits.UpperBound));
                // The status line takes its statuses on the thread pool, so it may follow the valve.
                Assert.True(SpinWait.SpinUntil(() => bench.Program.ApplicationStatusViewModel.Status == "Evacuating Reservoir", Waits.UpperBound));
                Bench.Run(flowRate.StopCommand);
                Assert.True(SpinWait.SpinUntil(() => !flowRate.StartCommand.IsBusy, Waits.UpperBound));
                Assert.Equal(0x40, bench.Feed(6)[7] & 0x40);
            }
        }
    }
}
