/*
 * Runs the run database end to end. The database file is created at the fixed start-up path inside
 * a test directory. Run headers are written with their child rows through the Entity Framework
 * context and read back through a fresh context. The last test checks that a validation failure is
 * turned into readable text. Each step opens its own context, so what is read back was loaded from
 * the file and not from the writing context's tracked objects.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Models.DataSource;
using FileSupport = Belrador.Common.Data.E7200.Support.Database.FileSupport;
using Belrador.Common.Data.Support;
using Xunit;

namespace Brivabex.Tests.Data
{
    public class RunDatabaseTests
    {
        // Where start-up makes the database: Paths.Current.Database + "BrivabexSQL2015.db".
        const string DatabasePath = @"C:\SmartLabs\Data\7200\Database\BrivabexSQL2015.db";
        const string ConnectionName = "BrivabexSQL2015Entities";

        /// <summary>
        /// Gives the connection-name constructor of DataSourceModelBase a concrete type so the
        /// tests can ask whether the database can be opened.
        /// </summary>
        class RunDataSource : DataSourceModelBase
        {
            public RunDataSource() : base(ConnectionName) { }
        }

        /// <summary>
        /// Every call makes a new context on the same named connection, and each caller disposes it
        /// with using.
        /// </summary>
        static BrivabexSQL2015Entities Open() => new BrivabexSQL2015Entities(ConnectionName);

        [DatabaseFact]
        public void StartUpMakesTheDatabaseOnceAndKeepsItsRows()
        {
            using (new TestDirectory())
            {
                // Before creation the database does not open, so the later true result shows that
                // CreateNewDatabase made it.
                Assert.False(new RunDataSource().CanOpen());

                Assert.True(FileSupport.CreateNewDatabase(DatabasePath));
                Assert.True(new RunDataSource().CanOpen());
                using (var db = Open())
                {
                    // The newest Versions row holds the schema version written at creation, "1.2"
                    // here.
                    Assert.Equal("1.2", db.Versions.ToList().Last().DatabaseVersion);
                    db.Headers.Add(new Header { RunTypeId = 1, SampleName = "Kept", StartTime = DateTime.Now });
                    db.SaveChanges();
                }

                // A second call on an existing file returns false and leaves the file as it was,
                // so the header added above is still the only one.
                Assert.False(FileSupport.CreateNewDatabase(DatabasePath));
                using (var db = Open())
                    Assert.Equal("Kept", db.Headers.Single().SampleName);
            }
        }

        [DatabaseFact]
        public void HeaderIsWrittenAndReadBackWithItsChildRows()
        {
            using (new TestDirectory())
            {
                FileSupport.CreateNewDatabase(DatabasePath);
                // A fixed timestamp lets the read-back times be compared for equality.
                var start = new DateTime(2024, 5, 6, 7, 8, 9);
                long headerId;
                using (var db = Open())
                {
                    var header = new Header { RunTypeId = 5, SampleName = "Air", SampleVolume = 400, StartTime = start };
                    header.ZoneTemperatures.Add(new ZoneTemperature { Step = "Trap", M1 = -40, M1Setpoint = -40 });
                    header.Flows.Add(new Flow { Step = "Trap", FlowTypeId = 3, Volume = 399.5, FinalProportionalValveDAC = 2048 });
                    header.RotaryValvePositions.Add(new RotaryValvePosition { Step = "Trap", StreamPosition = "2", StreamVoltage = 1.5 });
                    header.AS7650.Add(new AS7650 { Step = "Trap", Position = "A12", X = 100 });
                    header.ASRotaries.Add(new ASRotary { Step = "Trap", RotaryValve = 7 });
                    header.Events.Add(new Event { Step = "Trap", DurationInSeconds = 60, StartTime = start, Error = "" });
                    // The new parameter is attached to the method, so the single SaveChanges
                    // inserts the header, all its children and the parameter row together.
                    header.Methods.Add(new Method { MethodParameter = new MethodParameter { Value = "SampleVolume" }, Value = "400" });
                    db.Headers.Add(header);
                    db.SaveChanges();
                    // The key is filled in by SaveChanges and is used below to find the same
                    // header from a new context.
                    headerId = header.HeaderId;
                }

                using (var db = Open())
                {
                    var header = db.Headers.Single(h => h.HeaderId == headerId);
                    // RunTypeId 5 was stored as a number and reads back through its lookup row as
                    // "CTS", so the created database already holds that lookup data; FlowTypeId 3
                    // reads back as "Sample" in the same way.
                    Assert.Equal("CTS", header.RunType.Value);
                    Assert.Equal(start, header.StartTime);
                    // InjectTime was never set and stays null.
                    Assert.Null(header.InjectTime);
                    Assert.Equal(-40, header.ZoneTemperatures.Single().M1);
                    Assert.Equal("Sample", header.Flows.Single().FlowType.Value);
                    Assert.Equal(399.5, header.Flows.Single().Volume);
                    Assert.Equal(1.5, header.RotaryValvePositions.Single().StreamVoltage);
                    Assert.Equal("A12", header.AS7650.Single().Position);
                    Assert.Equal(7, header.ASRotaries.Single().RotaryValve);
                    Assert.Equal(start, header.Events.Single().StartTime);
                    Assert.Equal("SampleVolume", header.Methods.Single().MethodParameter.Value);
                }
            }
        }

        [DatabaseFact]
        public void ValidationErrorBecomesReadableText()
        {
            using (new TestDirectory())
            {
                FileSupport.CreateNewDatabase(DatabasePath);
                using (var db = Open())
                {
                    // The value is 51 characters, one more than the 50 that the message is
                    // expected to name, so SaveChanges fails validation.
                    db.MethodParameters.Add(new MethodParameter { Value = new string('x', 51) });
                    var exception = Assert.Throws<DbEntityValidationException>(() => db.SaveChanges());

                    // The single validation error is formatted as entity, dot, property, colon,
                    // then the message text.
                    var message = Assert.Single(EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(exception, true));
                    Assert.StartsWith("MethodParameter.Value: ", message);
                    Assert.Contains("50", message);
                }
            }
        }
    }
}
