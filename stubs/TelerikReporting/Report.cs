// Stand-in for Telerik Reporting's report documents (not served by the registry): a report with
// its document name and data source, and the source that hands it to the renderer. No layout is
// kept.
namespace Telerik.Reporting
{
    public class Report
    {
        public string DocumentName { get; set; }

        /// <summary>Where the report's rows come from, e.g. an <see cref="ObjectDataSource"/>.</summary>
        public object DataSource { get; set; }
    }

    public abstract class ReportSource
    {
    }

    /// <summary>A report source over a report the code has already built.</summary>
    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }
}
