/*
 * Checks that FixedPositionsViewModel turns the robot's published X and Y step counts into a
 * custom fixed position when applied, that this position is saved to the default file and read
 * back by a new view model, and that a position too far from its default is refused with an error.
 * Each test works inside a TestDirectory scope with a fresh EventAggregator and drives the view
 * model only through position events and its apply command.
 */
using System.Linq;
using System.Threading;
using Belrador.IMS.Events;
using Belrador.Instruments.AutoSamplers.E7650.Models;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.AutoSamplers
{
    public class FixedPositionsTests
    {
        /// <summary>
        /// Drives the robot readout to the given inches (4000 steps an inch), selects the fixed
        /// position and applies it, as the 7650 calibration screen does.
        /// </summary>
        static void Apply(EventAggregator ea, FixedPositionsViewModel vm, string name, int xSteps, int ySteps)
        {
            ea.GetEvent<XPositionChangedEvent>().Publish(new PositionChangedEventArgs(xSteps));
            ea.GetEvent<YPositionChangedEvent>().Publish(new PositionChangedEventArgs(ySteps));
            vm.SelectedPosition = new FixedPositions().First(p => p.Name == name);

            vm.ApplyPositionCommand.Execute(null);
            // The test spins until the command's IsBusy is false and fails if that takes longer
            // than Waits.UpperBound, so the assertions that follow see the finished apply.
            Assert.True(SpinWait.SpinUntil(() => !vm.ApplyPositionCommand.IsBusy, Waits.UpperBound));
        }

        [Fact]
        public void AppliedPositionIsSavedToTheDefaultFileAndLoadedBack()
        {
            using (new TestDirectory())
            {
                var ea = new EventAggregator();
                var vm = new FixedPositionsViewModel(ea, new ConfigurationBase());

                Apply(ea, vm, "F2", 400, 3600);

                var taught = Assert.Single(vm.CustomPositions);
                // 400 / 4000 = 0.1 inch in X and 3600 / 4000 = 0.9 inch in Y, so the taught F2
                // point is (0.1, 0.9), and the change marks the model as needing a save.
                Assert.Equal(("F2", 0.1, 0.9), (taught.Name, taught.Point.X, taught.Point.Y));
                Assert.True(vm.RequireSave);
                Assert.True(vm.SaveToDefaultFile());

                // The new view model uses its own aggregator, which publishes no positions, so its
                // single custom position is the one read back from the default file.
                var loaded = new FixedPositionsViewModel(new EventAggregator(), new ConfigurationBase());
                var position = Assert.Single(loaded.CustomPositions);
                Assert.Equal(("F2", TrayOptions.FixedPositions, 0.1, 0.9), (position.Name, position.Tray, position.Point.X, position.Point.Y));
            }
        }

        [Fact]
        public void PositionFartherThanTheRangeFromItsDefaultIsRefused()
        {
            using (new TestDirectory())
            {
                var ea = new EventAggregator();
                var vm = new FixedPositionsViewModel(ea, new ConfigurationBase());

                // F3's default is (0, 1.66); 0.25 inch off in X is past the 0.2 inch range.
                Apply(ea, vm, "F3", 1000, 6640);

                // 6640 / 4000 = 1.66 matches F3's default Y, so the X offset alone makes the view
                // model refuse the position and keep no custom one.
                Assert.Empty(vm.CustomPositions);
                Assert.Equal("VALUE OUT OF RANGE", vm.ErrorMessage);
            }
        }
    }
}
