/*
 * Renders the sequence and leak check reports through the reporting library's ReportProcessor and
 * reads them back as text lines. Render decodes the document bytes as UTF-8 and splits them on
 * Environment.NewLine. The tests treat the second line as tab-separated column names and the
 * non-empty lines after it as rows. Each value is found by its column's index, so the checks hold
 * whatever order the columns come in.
 */
using System;
using System.Linq;
using System.Text;
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.LeakCheck.ViewModels;
using Brivabex.Modules.Sequence.ViewModels;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Xunit;

namespace Brivabex.Tests.Program.Sequence
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>
    /// "Export as PDF/XLS" builds the report of the table and renders it (the file is then
    /// named in a save dialog, which cannot be shown here).
    /// </summary>
    public class ExportTests
    {
        static string[] Render(string format, InstanceReportSource report, out RenderingResult result)
        {
            // The third argument is the device info for the renderer, and none is passed.
            result = new ReportProcessor().RenderReport(format, report, null);
            return Encoding.UTF8.GetString(result.DocumentBytes).Split(Environment.NewLine);
        }

        [Fact]
        public void TheSequenceReportHoldsTheRowsThatAreNotArchived()
        {
            using (var test = new ProgramUnderTest())
            {
                var sequence = test.Screen<SequenceViewModel>(Views.Sequence);
                sequence.Collection[0].MethodName = $"{Paths.Current.Methods}Default.CTD3";
                sequence.Collection[0].Position = "1";
                sequence.Collection[1].Status = SequenceStatus.Archived;
                var time = DateTime.Now;

                // time is taken before rendering, so the document name, a yyyyMMddHHmm timestamp,
                // can be bounded between a minute before that moment and now.
                var lines = Render("PDF", sequence.GenerateReport(), out var result);

                Assert.InRange(result.DocumentName, time.AddMinutes(-1).ToString("yyyyMMddHHmm"), DateTime.Now.ToString("yyyyMMddHHmm"));
                Assert.Equal("pdf", result.Extension);
                var columns = lines[1].Split('\t').ToList();
                var rows = lines.Skip(2).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
                // Of the table's 100 rows, the archived second row is left out, which leaves 99.
                Assert.Equal(99, rows.Count);
                Assert.Equal(new[] { "1", "Queue", $"{Paths.Current.Methods}Default.CTD3" },
                    new[] { "Name", "Status", "MethodName" }.Select(c => rows[0][columns.IndexOf(c)]));
                // The next row printed is the original third row, whose name is 3, which shows
                // that the archived row was skipped.
                Assert.Equal("3", rows[1][columns.IndexOf("Name")]);
            }
        }

        [Fact]
        public void TheLeakCheckReportHoldsThePositionsThatWereChecked()
        {
            using (var test = new ProgramUnderTest())
            {
                var leakCheck = test.Screen<LeakCheckParametersViewModel>(Views.LeakCheck).LeakCheckViewModel;
                var checkedPosition = leakCheck.Collection[1];
                checkedPosition.StartTime = DateTime.Now.AddMinutes(-2);
                checkedPosition.EndTime = DateTime.Now;
                checkedPosition.EndPressure = 4.5;

                // GenerateReport fills Report, which is then cast to the InstanceReportSource that
                // Render takes.
                leakCheck.GenerateReport();
                var lines = Render("XLS", (InstanceReportSource)leakCheck.Report, out var result);

                Assert.Equal("xls", result.Extension);
                var columns = lines[1].Split('\t').ToList();
                // Assert.Single needs exactly one row, so only the position given start and end
                // times counts as checked.
                var row = Assert.Single(lines.Skip(2).Where(l => l.Length > 0)).Split('\t');
                // The expected text is 4.5 formatted under the current culture, so the check holds
                // whatever the decimal separator is.
                Assert.Equal($"{4.5}", row[columns.IndexOf("EndPressure")]);
                Assert.Equal(checkedPosition.Guid.ToString(), row[columns.IndexOf("Guid")]);
            }
        }
    }
}
