/*
 * Drives the leak check screen on a bench in three ways: a run that evacuates the selected
 * position and records its pressures, an import that turns sequence rows into leak check
 * selections, and a save of the settings file. Each test builds a fresh Bench that is disposed at
 * the end and reaches the leak check view model through its parameters screen. Work that happens
 * in the background is awaited with SpinWait, for at most Waits.UpperBound.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.LeakCheck.ViewModels;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Sequence.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Diagnostics
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class LeakCheckTests
    {
        // System pressure on board 4 (pressure sensor 1, bytes 28-29), calibration gain 1200 and
        // zero 180, 50 psia range: 16000 reads 12.45 psia, 5677 reads 2.98 psia.
        const int HighPressure = 16000, LowPressure = 5677;

        [Fact]
        public void LeakCheckEvacuatesThenRecordsThePositionsPressures()
        {
            using (var bench = new Bench())
            {
                var leakCheck = bench.Screen<LeakCheckParametersViewModel>(Views.LeakCheck).LeakCheckViewModel;
                // With the evacuate, equilibrate and check durations all at zero, the run finishes
                // as soon as its pressure condition is met.
                leakCheck.LeakCheckEvacuateDuration = leakCheck.LeakCheckEqualibrateDuration = leakCheck.LeakCheckDuration = 0;
                var position = leakCheck.Collection.Single(q => q.Inlet == 7200 && q.Position == 3);
                position.IsSelected = true;
                bench.Feed(4, (28, HighPressure));

                bench.Press("LEAK CHECK", "RUN LEAK CHECK");

                // Pump isolation (board 4 solenoid 2, inverted) opens while the system is above 4 psia.
                Assert.True(SpinWait.SpinUntil(() => (bench.Feed(4, (28, HighPressure))[7] & 0x40) == 0, Waits.UpperBound));
                bench.Feed(4, (28, LowPressure));
                Assert.True(SpinWait.SpinUntil(() => position.Status == SequenceStatus.Success, Waits.UpperBound));
                // Start and end pressures are both 2.98 because the feed stays at LowPressure and
                // the zero durations leave no time for it to change.
                Assert.Equal(2.98, position.StartPressure);
                Assert.Equal(2.98, position.EndPressure);
                Assert.NotNull(position.EndTime);
            }
        }

        [Fact]
        public void ImportSequenceSelectsTheTowerPositionsAndTheSingleCanInletsPositions()
        {
            using (var bench = new Bench())
            {
                var leakCheck = bench.Screen<LeakCheckParametersViewModel>(Views.LeakCheck).LeakCheckViewModel;
                var sequence = bench.Screen<SequenceViewModel>(Views.Sequence);
                sequence.Collection.Add(new SequenceItem { InletType = InletTypes.E7016CA2, Inlet = InletPositionTypes.One, Position = "3" });
                // A single can on inlet two stands on the 7200's own position 6.
                sequence.Collection.Add(new SequenceItem { InletType = InletTypes.SingleCan, Inlet = InletPositionTypes.Two, Position = "9" });

                bench.Press("LEAK CHECK", "IMPORT", "SEQUENCE");

                // The wait ends only when exactly two entries are selected, one for each imported
                // row.
                Assert.True(SpinWait.SpinUntil(() => leakCheck.Collection.Count(q => q.IsSelected) == 2, Waits.UpperBound));
                Assert.True(leakCheck.Collection.Single(q => q.Inlet == 1 && q.Position == 3).IsSelected);
                Assert.True(leakCheck.Collection.Single(q => q.Inlet == 7200 && q.Position == 6).IsSelected);
            }
        }

        [Fact]
        public void SaveSettingsWritesTheLeakCheckFile()
        {
            using (var bench = new Bench())
            {
                var leakCheck = bench.Screen<LeakCheckParametersViewModel>(Views.LeakCheck).LeakCheckViewModel;
                leakCheck.FlushCycles = 7;

                bench.Press("LEAK CHECK", "Save Settings");

                // The read is retried until the saved file in the leak checks folder carries the
                // changed FlushCycles element.
                Assert.True(SpinWait.SpinUntil(() => File.ReadAllText($"{Paths.Current.LeakChecks}Default.7200.LK").Contains("<FlushCycles>7</FlushCycles>"), Waits.UpperBound));
            }
        }
    }
}
