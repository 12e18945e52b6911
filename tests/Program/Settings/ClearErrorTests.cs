/*
 * Checks that Clear Error empties the status line's error: the program starts in an empty test
 * directory, which shows an error, then VIEW is selected on the top bar and Clear Error is pressed
 * through the shared driver.
 */
using System.Threading;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;

namespace Brivabex.Tests.Program.Settings
{
    public class ClearErrorTests
    {
        [Fact]
        public void ClearErrorEmptiesTheErrorLine()
        {
            using (new TestDirectory())
            {
                // The first start, with no configuration saved yet, shows an error.
                var program = new InstrumentViewModel();
                try
                {
                    // The status line hears of errors on the thread pool.
                    Assert.True(SpinWait.SpinUntil(() => !string.IsNullOrEmpty(program.ApplicationStatusViewModel.Error), Wait));
                    // The driver finds only visible left-bar items, so the VIEW top button is
                    // selected before the press.
                    program.TopNavBarViewModel.Collection.Find(b => b.HeaderLine1 == "VIEW").IsSelected = true;

                    Press(program, "Clear Error");

                    Assert.True(SpinWait.SpinUntil(() => string.IsNullOrEmpty(program.ApplicationStatusViewModel.Error), Wait));
                }
                finally
                {
                    program.OnClosing();
                }
            }
        }
    }
}
