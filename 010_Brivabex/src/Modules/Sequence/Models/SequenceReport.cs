namespace Brivabex.Modules.Sequence.Models
{
    /// <summary>
    /// The sequence table export (SequenceViewModel's "Export as PDF/XLS"): its rows are the
    /// sequence items that <see cref="SequenceObjectDataSource.GetSequenceData"/> returns for the
    /// sequence handed in as the data source parameter "obj". The report's designed layout is not
    /// in the source; the report holds only its data source.
    /// </summary>
    public class SequenceReport : Telerik.Reporting.Report
    {
        internal Telerik.Reporting.ObjectDataSource objectDataSource1 = new Telerik.Reporting.ObjectDataSource
        {
            DataSource = typeof(SequenceObjectDataSource),
            DataMember = nameof(SequenceObjectDataSource.GetSequenceData),
            Parameters = { new Telerik.Reporting.ObjectDataSourceParameter { Name = "obj" } },
        };

        public SequenceReport()
        {
            DataSource = objectDataSource1;
        }
    }
}
