/*
 * Checks that the program starts in an empty directory with no instrument attached. Five top bar
 * pages are visible and Sequence is selected. The default configuration file, the Unicard4.xml
 * calibration file and the database are all created.
 */
using System.IO;
using System.Linq;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.ViewModels.Instruments;
using Xunit;

namespace Brivabex.Tests.Program
{
    public class StartUpTests
    {
        [Fact]
        public void ProgramStartsWithNoInstrumentAttached()
        {
            using (new TestDirectory())
            {
                var program = new InstrumentViewModel();
                try
                {
                    // The sequences are compared in order, so the order of the visible buttons is
                    // part of the check.
                    Assert.Equal(new[] { "SEQUENCE", "VIEW", "METHOD", "LEAK CHECK", "SETTINGS" },
                        program.TopNavBarViewModel.Collection.Where(b => b.IsVisible).Select(b => b.HeaderLine1));
                    Assert.Equal(TopNavButtonType.Sequence, program.TopNavBarViewModel.Collection.Single(b => b.IsSelected).TopNavButtonType);
                    Assert.True(File.Exists($"{Paths.Current.Configuration}Default.7200.Config"));
                    Assert.True(File.Exists($"{Paths.Current.Calibration}Unicard4.xml"));
                    Assert.True(File.Exists($"{Paths.Current.Database}BrivabexSQL2015.db"));
                }
                finally
                {
                    program.OnClosing();
                }
            }
        }
    }
}
