// Stand-in for Telerik Reporting's report documents (not served by the registry): a report with
// its document name, parameters and data source, a book of reports, the source that hands either
// to the renderer, and the section and item types the report classes declare as fields. No
// layout is kept: the sections and items hold nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Reporting
{
    /// <summary>What a report source hands to the renderer: one report or a book of them.</summary>
    public interface IReportDocument
    {
        string DocumentName { get; set; }
    }

    public class Report : IReportDocument
    {
        public string DocumentName { get; set; }

        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();

        /// <summary>Where the report's rows come from, e.g. an <see cref="ObjectDataSource"/>.</summary>
        public object DataSource { get; set; }
    }

    public class ReportParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public bool Mergeable { get; set; }

        public bool AllowNull { get; set; }
    }

    public class ReportParameterCollection : Collection<ReportParameter>
    {
        /// <summary>The parameter of that name, or null when the report has none.</summary>
        public ReportParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    /// <summary>Several reports rendered one after another as one document.</summary>
    public class ReportBook : IReportDocument
    {
        public string DocumentName { get; set; }

        public List<Report> Reports { get; } = new List<Report>();
    }

    public abstract class ReportSource
    {
    }

    /// <summary>A report source over a report or book the code has already built.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    public class PageHeaderSection
    {
    }

    public class DetailSection
    {
    }

    public class PageFooterSection
    {
    }

    public class TextBox
    {
    }

    public class Table
    {
    }
}
