using System;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Sequence.ViewModels;
using Xunit;

namespace Brivabex.Tests.Program.Sequence
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>SEQUENCE "SCHEDULE RT" of a CTS-C2 with real time gives blank rows hourly start times.</summary>
    public class RealTimeScheduleTests
    {
        static ProgramUnderTest StartCtsC2() => new ProgramUnderTest(configuration =>
        {
            configuration.E7200Value = E7200Types.Is7200CtsC2;
            configuration.IsRealTimeEnabled = true;
        });

        [Fact]
        public void ScheduleGivesBlankRowsHourlyTimesAndClearTakesThemAway()
        {
            using (var test = StartCtsC2())
            {
                var rows = test.Screen<SequenceViewModel>(Views.Sequence).Collection;
                Assert.Equal(24, rows.Count);
                // Five minutes from the press, cut to the minute, however long the press takes.
                var earliest = DateTime.Now.AddMinutes(4);

                test.Press("Schedule 1 hour intervals for 8 Hours");

                var first = rows[0].RealTime.Value;
                Assert.InRange(first, earliest, DateTime.Now.AddMinutes(5));
                Assert.Equal(0, first.Second);
                Assert.Equal(Enumerable.Range(0, 8).Select(h => (DateTime?)first.AddHours(h)), rows.Take(8).Select(r => r.RealTime));
                Assert.All(rows.Skip(8), r => Assert.Null(r.RealTime));

                test.Press("Clear All Scheduled Times");

                Assert.All(rows, r => Assert.Null(r.RealTime));

                // Cleared times are free again, so a new schedule gives all eight hours.
                test.Press("Schedule 1 hour intervals for 8 Hours");
                var again = rows[0].RealTime.Value;
                Assert.Equal(Enumerable.Range(0, 8).Select(h => (DateTime?)again.AddHours(h)), rows.Take(8).Select(r => r.RealTime));
            }
        }

        [Fact]
        public void TimesStayAnHourApartAndOnlyBlankRowsAreCleared()
        {
            using (var test = StartCtsC2())
            {
                var rows = test.Screen<SequenceViewModel>(Views.Sequence).Collection;
                // Midday, so that neither the refused time nor the scheduled hours reach another day.
                var taken = DateTime.Today.AddHours(12);
                rows[0].MethodName = $"{Paths.Current.Methods}Default.CTSC2";
                rows[0].RealTime = taken;
                Assert.Equal(SequenceStatus.Repeat, rows[0].Status);

                // A time within an hour of a taken one is refused.
                rows[1].RealTime = taken.AddMinutes(30);
                Assert.Null(rows[1].RealTime);

                // Scheduling counts the hours from the first scheduled time, and skips the taken one.
                test.Press("Schedule 1 hour intervals for 8 Hours");
                Assert.Equal(Enumerable.Range(1, 7).Select(h => (DateTime?)taken.AddHours(h)), rows.Skip(1).Take(7).Select(r => r.RealTime));
                Assert.Null(rows[8].RealTime);

                test.Press("Clear All Scheduled Times");
                Assert.Equal(taken, rows[0].RealTime);
                Assert.All(rows.Skip(1), r => Assert.Null(r.RealTime));

                // Twenty minutes apart across midnight is within the hour too.
                rows[1].RealTime = taken.Date.AddHours(23).AddMinutes(50);
                rows[2].RealTime = taken.Date.AddDays(1).AddMinutes(10);
                Assert.NotNull(rows[1].RealTime);
                Assert.Null(rows[2].RealTime);
            }
        }
    }
}
