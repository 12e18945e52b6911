/*
 * Checks what stops a start and what the status line then shows. A first start with no
 * configuration asks for one and writes a default file, after which a second start runs and counts
 * up time. A database with no version row, or with another version, reports an error. Each failing
 * start is closed at once and its error is awaited afterwards. An empty UpTime shows that the
 * start stopped before counting.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belrador.Common.Data.E7200;
using Brivabex.Infrastructure.Directories;
using Brivabex.Tests.Data;
using Brivabex.ViewModels.Instruments;
using Xunit;
using static Brivabex.Tests.Program.Settings.ProgramDriver;
using FileSupport = Belrador.Common.Data.E7200.Support.Database.FileSupport;

namespace Brivabex.Tests.Program.Settings
{
    public class StartUpRulesTests
    {
        /// <summary>
        /// The status line hears of errors on the thread pool.
        /// </summary>
        static void AssertError(string error, InstrumentViewModel program) =>
            Assert.True(SpinWait.SpinUntil(() => program.ApplicationStatusViewModel.Error == error, Wait), program.ApplicationStatusViewModel.Error);

        [Fact]
        public void FirstStartAsksForAConfigurationAndTheNextStartRunsOnTheDefaultsItSaved()
        {
            using (new TestDirectory())
            {
                // Configure is not called here, so the directory holds no configuration.
                var first = new InstrumentViewModel();
                first.OnClosing();
                // Core stops before its timer: no up time is counted.
                AssertError("Please configure your 7200 and restart.", first);
                // The first start still writes Default.7200.Config, and that file lets the next
                // start run.
                Assert.True(File.Exists($"{Paths.Current.Configuration}Default.7200.Config"));
                Assert.True(string.IsNullOrEmpty(first.ApplicationStatusViewModel.UpTime));

                var next = new InstrumentViewModel();
                try
                {
                    Assert.True(SpinWait.SpinUntil(() => !string.IsNullOrEmpty(next.ApplicationStatusViewModel.UpTime), Wait));
                    // The second start runs on those defaults and reports no error.
                    Assert.True(string.IsNullOrEmpty(next.ApplicationStatusViewModel.Error));
                }
                finally
                {
                    next.OnClosing();
                }
            }
        }

        [DatabaseFact]
        public void DatabaseWithoutVersionOrOfAnotherVersionStopsTheStart()
        {
            using (new TestDirectory())
            {
                Configure(c => { });
                var database = $"{Paths.Current.Database}BrivabexSQL2015.db";
                FileSupport.CreateNewDatabase(database);
                using (var db = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    // Every version row is removed, so the database has no version at all.
                    db.Versions.RemoveRange(db.Versions.ToList());
                    db.SaveChanges();
                }

                var program = new InstrumentViewModel();
                program.OnClosing();
                // With no version row, the error names 1.0 and the entry assembly's version.
                AssertError($"Database Version 1.0 is not compatible with {Assembly.GetEntryAssembly().GetName().Version}.", program);

                using (var db = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    db.Versions.Add(new Version { DatabaseVersion = "1.2" });
                    // The rows are 1.2 then 1.1; the message names 1.2, which is both the first
                    // added and the highest.
                    db.Versions.Add(new Version { DatabaseVersion = "1.1" });
                    db.SaveChanges();
                }

                program = new InstrumentViewModel();
                program.OnClosing();
                AssertError("Please Install Database Version 1.2.", program);
                // The version error stops the start before up time is counted.
                Assert.True(string.IsNullOrEmpty(program.ApplicationStatusViewModel.UpTime));
            }
        }
    }
}
